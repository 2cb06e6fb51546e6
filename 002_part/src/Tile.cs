/*
 * Holds one road piece of a tile group and the coins, props and obstacles placed on it. The piece
 * starts as an empty placeholder object, and createPropOrObstacle lays out up to eight item
 * placeholders as its children, recording each one's kind and prefab index. Show later swaps the
 * road placeholder and every recorded item for real prefabs from MapCreate at the same position
 * and rotation. transform, type and RecordIndex must be set before createPropOrObstacle, since
 * item heights depend on RecordIndex.
 */
using UnityEngine;
using System;

public class Tile
{

    public Transform transform;
    public TileType type;
    /// <summary>
    /// Selects the prefab in MapCreate.road that Show instantiates, and the height profile in
    /// getStartY and getGrowth when type is ROAD.
    /// </summary>
    public int RecordIndex; //每种类型的索引
    /// <summary>
    /// False while transform is a placeholder and true once Show has put the real prefab in;
    /// TileGroup.UpdateShow uses it to choose between showing and destroying.
    /// </summary>
    public bool show;

    /// <summary>
    /// Thirty-two slots, though one createPropOrObstacle call fills at most eight, one per step of
    /// its w loop.
    /// </summary>
    public PropAndObs[] propANDobs;

    /// <summary>
    /// Count of filled slots from index 0; Show walks only these, and createPropOrObstacle and
    /// TileGroup.UpdateShow reset it to 0.
    /// </summary>
    public short propNum;



    public Tile()
    {
        propANDobs = new PropAndObs[32];
        for (int i = 0; i < propANDobs.Length; i++)
        {
            propANDobs[i] = new PropAndObs();
        }
    }

    //显示墙体
    public void Show()
    {
        Vector3 pos = transform.position;
        Quaternion ro = transform.rotation;
        // Object.Destroy is deferred to the end of the frame, so the item placeholders parented to
        // the old object can still be read in the loop below even though they are removed with it.
        MonoBehaviour.Destroy(transform.gameObject);
        transform = (MonoBehaviour.Instantiate(MapCreate.road[RecordIndex], pos, ro) as GameObject).transform;
        show = true;
        //产生物件
        int i = 0;
        for (i = 0; i < propNum; i++)
        {
            // A destroyed Unity object compares equal to null, so slots whose objects are gone are
            // skipped.
            if (propANDobs[i].transform == null) continue;
            pos = propANDobs[i].transform.position;
            ro = propANDobs[i].transform.rotation;
            MonoBehaviour.Destroy(propANDobs[i].transform.gameObject);
            if (propANDobs[i].type == ITEMTYPE.COIN)
            {
                propANDobs[i].transform = (MonoBehaviour.Instantiate(MapCreate.coin, pos, ro) as GameObject).transform;
            }
            else if (propANDobs[i].type == ITEMTYPE.PROP)
            {
                propANDobs[i].transform = (MonoBehaviour.Instantiate(MapCreate.prop[propANDobs[i].recordIndex], pos, ro) as GameObject).transform;
            }
            else if (propANDobs[i].type == ITEMTYPE.OBSTACLE)
            {
                propANDobs[i].transform = (MonoBehaviour.Instantiate(MapCreate.obstacle[propANDobs[i].recordIndex], pos, ro) as GameObject).transform;
            }
            propANDobs[i].transform.parent = transform;
        }
    }

    //产生草(substitute object)
    void generateGrass(Transform ttrans)
    {
        // Has a 70% chance, and only on a tile that has items, to place MapCreate.terrain[0]
        // beside the given transform: 0.5 to 3 units before or after it along z, 0.25 lower, as a
        // child of this tile.
        if (UnityEngine.Random.value < 0.7f && propNum > 0)
        {
            Vector3 pos = ttrans.position;
            float value = UnityEngine.Random.value;
            if (value < 0.5f)
            {
                pos.z = pos.z + UnityEngine.Random.Range(-3f, -0.5f);
            }
            else pos.z = pos.z + UnityEngine.Random.Range(0.5f, 3f);
            pos.y -= 0.25f;

            (MonoBehaviour.Instantiate(MapCreate.terrain[0], pos, ttrans.rotation) as GameObject).transform.parent = transform;//0是对应Grass
        }
    }











    //产生插件或障碍物
    public void createPropOrObstacle()
    {
        // A ROAD with RecordIndex 1 gets no items at all; TileGroup.RandomRoadType hands out index
        // 1 for its terrain-obstacle case when MapCreate.isSafe is false.
        if (type == TileType.ROAD && RecordIndex == 1) return;
        //产生道具或障碍物
        int width = 4;//一边的长度
        int coinCount = 0;//同种硬币个数
        int l = 0;//同个硬币横向坐标
        propNum = 0;//表示该段物件数


        float StartY = getStartY();
        float growth = getGrowth();

        // Eight steps, w = -4..3, each placing at most one item w units along world x at height
        // StartY + growth * (4 + w). For RecordIndex 2 (StartY 0.6, growth 0.22) that runs from
        // 0.6 at w = -4 to 0.6 + 0.22 * 7 = 2.14 at w = 3.
        for (int w = -width; w < width; w++)
        {
            // One draw per step is split into consecutive bands: below coinChance a coin, then one
            // band per propChance entry, then one per obstacleChance entry, and a draw past all of
            // them leaves the step empty.
            float value = UnityEngine.Random.RandomRange(0f, 1f);

            if (coinCount > 0 || MapCreate.coinChance > value)//一大段连续随机产生硬币 
            {
                //产生硬币
                propANDobs[propNum].transform = (MonoBehaviour.Instantiate(MapCreate.emptyObject, transform.position, MapCreate.coin.transform.rotation) as GameObject).transform;

                propANDobs[propNum].transform.Translate(Vector3.right * w, Space.World);
                propANDobs[propNum].transform.Translate(new Vector3(0, StartY + growth * (4 + w), 0), Space.World);
                // A run reuses l for 1 + coinCount steps and is cut off at w = 3; it never spans
                // two pieces.
                if (coinCount > 0)
                    coinCount--;
                else
                {
                    // Range(float, float) cast to int truncates, picking the forward offset that
                    // every coin of this run shares; coinCount is how many more steps the run
                    // continues.
                    l = (int)UnityEngine.Random.Range(MapCreate.LRrange.x, MapCreate.LRrange.y);
                    coinCount = (int)UnityEngine.Random.Range(MapCreate.coinCountRange.x, MapCreate.coinCountRange.y);
                }
                propANDobs[propNum].transform.Translate(Vector3.forward * l, Space.World);
                propANDobs[propNum].transform.parent = transform;//自动生成硬币与道片同步自动销毁


                propANDobs[propNum].type = ITEMTYPE.COIN;
                show = false;
                propANDobs[propNum].transform.parent = transform;

                propNum++;
            }
            else
            {
                value -= MapCreate.coinChance;

                int propIndex = chooseProp(value);//随机是否是道具
                if (propIndex != -1)//产生道具
                {
                    //产生道具


                    propANDobs[propNum].transform = (MonoBehaviour.Instantiate(MapCreate.emptyObject, transform.position, MapCreate.prop[propIndex].transform.rotation) as GameObject).transform;

                    propANDobs[propNum].transform.Translate(Vector3.right * w, Space.World);
                    propANDobs[propNum].transform.Translate(new Vector3(0, StartY + growth * (4 + w), 0), Space.World);

                    propANDobs[propNum].recordIndex = propIndex;
                    propANDobs[propNum].type = ITEMTYPE.PROP;
                    propANDobs[propNum].transform.parent = transform;

                    propNum++;
                }
                else
                {//安全(是否安全，若不安全则下可产生障碍)
                    // With MapCreate.isSafe set, the obstacle bands are skipped and this step
                    // stays empty.
                    if (MapCreate.isSafe) continue;

                    // Removes every prop band so chooseObstacle sees the draw from the start of
                    // the obstacle bands. Example: coinChance 0.3, propChance {0.1, 0.1},
                    // obstacleChance {0.2}, draw 0.55: 0.25 after the coin band, no prop matches,
                    // 0.05 here, so obstacle 0.
                    for (int i = 0; i < MapCreate.propChance.Length; i++)
                        value -= MapCreate.propChance[i];

                    int obstacleIndex = chooseObstacle(value);//随机是否是障碍物
                    if (obstacleIndex != -1)//产生障碍物
                    {
                        //产生障碍物


                        propANDobs[propNum].transform = (MonoBehaviour.Instantiate(MapCreate.emptyObject, transform.position, MapCreate.obstacle[obstacleIndex].transform.rotation) as GameObject).transform;

                        propANDobs[propNum].transform.Translate(Vector3.right * w, Space.World);
                        propANDobs[propNum].transform.Translate(new Vector3(0, StartY + growth * (4 + w), 0), Space.World);
                        // Obstacles get their own forward offset, drawn from LRrange widened by
                        // 0.5 on each side, instead of a coin lane.
                        propANDobs[propNum].transform.Translate(Vector3.forward * UnityEngine.Random.Range(MapCreate.LRrange.x - 0.5f, MapCreate.LRrange.y + 0.5f), Space.World);

                        propANDobs[propNum].recordIndex = obstacleIndex;
                        propANDobs[propNum].type = ITEMTYPE.OBSTACLE;
                        propANDobs[propNum].transform.parent = transform;

                        propNum++;
                    }
                }
            }
        }
    }

    //选择障碍物的种类
    int chooseObstacle(float random)
    {
        // Subtracts each chance in turn and returns the first index whose chance exceeds what is
        // left of the draw, or -1 once the draw passes their sum. Draw 0.25 with {0.2, 0.1}: 0.25
        // is not below 0.2, 0.05 is below 0.1, so index 1.
        for (int i = 0; i < MapCreate.obstacleChance.Length; i++)
        {
            if (random < MapCreate.obstacleChance[i])//若生成随机数小于其中某个障碍物概率，则产生这类障碍物
                return i;
            random -= MapCreate.obstacleChance[i];//查看下一个障碍物概率时，生成随机数要减去前一个障碍物概率
        }

        return -1;
    }
    //选择道具的种类
    int chooseProp(float random)
    {

        // Same banding as chooseObstacle, over MapCreate.propChance.
        for (int i = 0; i < MapCreate.propChance.Length; i++)
        {
            if (random < MapCreate.propChance[i])
                return i;
            random -= MapCreate.propChance[i];
        }

        return -1;
    }


    float getGrowth()
    {
        // Height change per unit of x for item placement on each ROAD piece; positive values put
        // later items higher, and non-ROAD tiles or unlisted indices give 0.
        if (type == TileType.ROAD)
        {
            switch (RecordIndex)
            {
                case 0: return 0;
                case 1: return 0;
                case 2: return 0.22f;
                case 3: return 0.22f;
                case 4: return 0;
                case 5: return -0.22f;
                case 6: return -0.22f;
                case 7: return 0.32f;
                case 8: return -0.25f;
            }
        }
        return 0;
    }

    float getStartY()
    {
        // Item height at w = -4 for each ROAD piece; the default 0.5 covers other types and
        // indices.
        if (type == TileType.ROAD)
        {
            switch (RecordIndex)
            {
                case 0: return 0.5f;
                case 1: return 0.5f;
                case 2: return 0.6f;
                case 3: return 2f;
                case 4: return 4f;
                case 5: return 4f;
                case 6: return 2.2f;
                case 7: return 0.6f;
                case 8: return 3f;
            }
        }
        return 0.5f;
    }
}
