/*
 * Builds an endless track out of two TileGroup instances, map1 and map2, used in turn: while the
 * player stands on one, the other is rebuilt ahead of it. Start copies the level's prefabs from
 * the MAPITEM component into static arrays, loads spawn chances and lays out the first group, plus
 * the second if the first is a crossroad. Update watches FingerEvent's current map, and when the
 * player enters a crossroad group it schedules produceNextMap, which rebuilds the idle group from
 * the far edge of the current one. RefreshMapDirection snaps the player's yaw to a compass axis
 * and sets both mapMoveDirection and the player's forward direction, and every builder here calls
 * it first. Turn checks, guide updates and the destination all use whichever group oldMap points
 * at.
 */
using UnityEngine;
using System.Collections;

public class MapCreate : MonoBehaviour
{
    /// <summary>
    /// Length of one tile along the track; the destination is placed exactly one tilelen beyond the
    /// current group's edge.
    /// </summary>
    public static float tilelen = 7.9f;							//地板块大小  	
    /// <summary>
    /// Overwritten in InitChance by the current level's stored value.
    /// </summary>
    public static float coinChance = 0.5f;      				//金币出现几率

    /// <summary>
    /// Filled once in Start from the MAPITEM component on this object; static so other classes can
    /// read them without an instance.
    /// </summary>
    public static GameObject[] road;							//地板块
    public static GameObject[] Troad;							//丁字路地板块
    public static GameObject[] crossRoad;						//十字路地板块
    public static GameObject[] prop;							//道具
    public static GameObject[] obstacle;						//障碍物
    public static GameObject distination;						//目的地的预制体
    public static GameObject emptyObject;						//空物体预制体
    public static GameObject coin;								//金币预制件
    public static GameObject[] terrain;							//地形预制件

    public GameObject player;									//玩家
    private Vector3 playerPosition;								//玩家的自身坐标
    /// <summary>
    /// Set only by RefreshMapDirection, always to one of ±Vector3.right or ±Vector3.forward and
    /// always opposite to the player's forward direction.
    /// </summary>
    private Vector3 mapMoveDirection;							//地图模块生成方向
    private float speed;										//玩家移动速度
    private FingerEvent fingerevent;							//玩家控制脚本

    /// <summary>
    /// Root GameObject of the group the player was last reported on; it is compared with the parent
    /// objects of map1 and map2 to decide which group is current.
    /// </summary>
    private GameObject oldMap;									//老地图

    MAPITEM mapitem;                                            //获取关卡中的预制体,随后将预制体存储进public的静态的run游戏物体中


    //用于地形元素的随机生成
    public static float[] propChance;
    /// <summary>
    /// One chance per obstacle slot, loaded by InitChance; the array length comes from the stored
    /// count.
    /// </summary>
    public static float[] obstacleChance;
    public static float TerrainObstacleChance = 0.1f;           //障碍物出现几率

    //每个Tile所能容纳生成的范围
    public static Vector2 LRrange = new Vector2(-2f, 2f);
    public static Vector2 coinCountRange = new Vector2(3f, 9f); //金币堆中金币数范围

    /// <summary>
    /// The two alternating tile groups; static so cancelDistination can reach them without an
    /// instance.
    /// </summary>
    private static TileGroup map1;
    private static TileGroup map2;

    //记录第一次安全的时间
    private float firstSafeTime = 10;
    /// <summary>
    /// Seconds of running time counted so far; isSafe turns false once this passes firstSafeTime.
    /// </summary>
    private float firstSafeStartTime;
    public static bool isSafe;

    // Use this for initialization
    void Start()
    {
        #region 获得关卡中的预制件并赋给地图生成器中相应的数组中
        // Requires a MAPITEM component on the same GameObject; without one, the reads below throw
        // NullReferenceException.
        mapitem = this.gameObject.GetComponent<MAPITEM>();
        road = mapitem.road;
        Troad = mapitem.Troad;
        crossRoad = mapitem.crossRoad;
        prop = mapitem.prop;
        obstacle = mapitem.obstacle;
        distination = mapitem.distination;
        coin = mapitem.coin;
        emptyObject = mapitem.emptyObject;
        terrain = mapitem.terrain;
        #endregion

        // Loads the level's chance tables before the first group is built.
        InitChance();

        //获取角色身体
        playerPosition = player.transform.position;
        //获取移动脚本
        fingerevent = player.GetComponent<FingerEvent>();
        //获取玩家前进速度
        speed = fingerevent.speed;
        speed = -speed;
        Vector3 sPos = playerPosition;
        // The first group is built 4 units below the player's starting position.
        sPos.y -= 4;
        isSafe = true;

        //生成新的件地图模块
        map1 = new TileGroup("map1", sPos, tilelen);
        // Both groups start at the same origin; map2 stays unbuilt here unless map1 turns out to
        // be a crossroad.
        map2 = new TileGroup("map2", sPos, tilelen);


        //将地图方向归零
        oldMap = map1.parent.gameObject;
        mapMoveDirection = new Vector3(0, 0, 0);
        // Sets fingerevent.playerForwardDirection from the starting yaw before createPlatform
        // reads it.
        RefreshMapDirection(player.transform.eulerAngles);
        //生成地图模块
        map1.createPlatform(sPos, fingerevent.playerForwardDirection);
        // Shifts the first group back by one tile along x.
        map1.Move(new Vector3(-tilelen, 0, 0));
        // Only a crossroad first group gets a second group at once, starting from map1's largest-x
        // position; other road types build nothing more here.
        if (map1.getRoadType() == TileType.CROSSROAD)
        {
            map2.createPlatform(map1.FindMaxPos('x'), fingerevent.playerForwardDirection);
        }
        


        //生成下一个模块

        oldMap = map1.parent.gameObject;
        // Tells FingerEvent which group is current, so Update's first comparison starts from the
        // same value.
        fingerevent.nowMap = oldMap;

        firstSafeStartTime = 0;
    }


    /// <summary>
    /// Reads the current level's spawn chances from PlayerPrefs, and the prop and obstacle counts
    /// from level 0, where DebugChance keeps them. A missing count key reads as 0 and gives an empty
    /// array, never null.
    /// </summary>
    private void InitChance()
    {
        int lvIndex = 0;
        int lvnum = PlayerPrefs.GetInt("nowBarri");
        coinChance = PlayerPrefs.GetFloat("Barri" + lvnum + "coinChance");

        int proplen = PlayerPrefs.GetInt("Barri" + lvIndex + "propNum");
        int index = 0;
        propChance = new float[proplen];
        for (index = 0; index < proplen; index++)
        {
            // Keys are built by plain concatenation, so level 2, slot 0 reads "Barri2propChance0".
            propChance[index] = PlayerPrefs.GetFloat("Barri" + lvnum + "propChance"+index);
        }

        proplen = PlayerPrefs.GetInt("Barri" + lvIndex + "obstacleNum");
        obstacleChance = new float[proplen];
        for (index = 0; index < proplen; index++)
        {
            obstacleChance[index] = PlayerPrefs.GetFloat("Barri" + lvnum + "obstacleChance" + index);
        }
    }
    //将移动方向还原
    public void RefreshMapDirection(Vector3 playerEulerAngles)
    {

        // Snaps yaw to the nearest multiple of 90 between -360 and 360; the strict less-than keeps
        // the earlier entry on a tie. For y = 85 the nearest entry is 90 at index 5, so the map
        // moves along -right and the player faces +right.
        float[] eulerAnglesY = { -360, -270, -180, -90, 0, 90, 180, 270, 360 };
        float dis = 360;
        int result = 0;
        for (int i = 0; i < eulerAnglesY.Length; i++)
        {
            if (Mathf.Abs(playerEulerAngles.y - eulerAnglesY[i]) < dis)
            {
                dis = Mathf.Abs(playerEulerAngles.y - eulerAnglesY[i]);
                result = i;
            }
        }
        // Indices 0, 4 and 8 (-360, 0, 360) are the same heading, as are the pairs 1 and 5, 2 and
        // 6, and 3 and 7; each case sets mapMoveDirection opposite to playerForwardDirection.
        switch (result)
        {
            //向下
            case 0:
                mapMoveDirection = -Vector3.forward;
                fingerevent.playerForwardDirection = Vector3.forward;
                break;
            case 4:
                mapMoveDirection = -Vector3.forward;
                fingerevent.playerForwardDirection = Vector3.forward;
                break;
            case 8:
                mapMoveDirection = -Vector3.forward;
                fingerevent.playerForwardDirection = Vector3.forward;
                break;

            //向左
            case 1:
                mapMoveDirection = -Vector3.right;
                fingerevent.playerForwardDirection = Vector3.right;
                
                
                break;
            case 5:
                mapMoveDirection = -Vector3.right;
                fingerevent.playerForwardDirection = Vector3.right;
                break;
            //向上
            case 2:
                mapMoveDirection = Vector3.forward;
                fingerevent.playerForwardDirection = -Vector3.forward;
                
                
                break;
            case 6:
                mapMoveDirection = Vector3.forward;
                fingerevent.playerForwardDirection = -Vector3.forward;
                
                break;
            //向右
            case 3:
                mapMoveDirection = Vector3.right;
                fingerevent.playerForwardDirection = -Vector3.right;
                
                break;
            case 7:
                mapMoveDirection = Vector3.right;
                fingerevent.playerForwardDirection = -Vector3.right;
                break;
        }
    }
    //随机生成地图方向
    TileType RandomTileType()
    {
        TileType tp;
        // Two separate draws: ROAD comes out 70% of the time, and a second draw splits the
        // remaining 30% evenly, so TROAD and CROSSROAD each come out about 15% of the time.
        if (Random.value < 0.7f)
        {
            tp = TileType.ROAD;
        }
        else if (Random.value < 0.5)
        {
            tp = TileType.TROAD;
        }
        else
        {
            tp = TileType.CROSSROAD;
        }
        return tp;
    }

    void Update()
    {
        // Nothing here advances, not even the safety timer, unless the game is running.
        if(MapGuide.gameStatus != GameStatus.RUN)
        {
            return;
        }
        FirstSafe();
        // Reacts once per change of group rather than every frame.
        if (oldMap != fingerevent.getNowMap())
        {
            oldMap = fingerevent.getNowMap();
            // A new group is requested only when the player enters a crossroad group; entering any
            // other type builds nothing.
            if (oldMap == map1.parent.gameObject && map1.getRoadType() == TileType.CROSSROAD)
            {
                produceNextMapAsync(true);
            }

            else if (oldMap == map2.parent.gameObject && map2.getRoadType() == TileType.CROSSROAD)
            {
                produceNextMapAsync(true);
            }
        }

        // Each live group gets the player's position every frame.
        if (map1.isLife)
        {
            map1.UpdateShowALL(player.transform.position);
        }
        if (map2.isLife)
        {
            map2.UpdateShowALL(player.transform.position);
        }

    }

    private void FirstSafe()
    {
        // Once isSafe has turned false it stays false; only Start sets it back to true.
        if (!isSafe)
        {
            return;
        }
        // Counts only frames that reach this point, so paused time is excluded; 10 s at 60 fps is
        // about 600 frames.
        firstSafeStartTime += Time.deltaTime;
        if (firstSafeStartTime > firstSafeTime)
        {
            isSafe = false;
        }
    }

    //生成下一个地图
	//使用异步的方式
    public IEnumerator produceNextMap(bool isWaited)
    {
        if (isWaited)
        {
            // Waits half a second before the player's yaw is read.
            yield return new WaitForSeconds(0.5f);
        }

        // Direction is read again from the current yaw, so a turn made during the wait decides
        // where the new group goes.
        RefreshMapDirection(player.transform.eulerAngles);

        Vector3 sPos;
        // The start point is the current group's extreme along the player's forward axis: facing
        // +x picks the max x and -x the min x, map movement along -forward picks the max z, and
        // any other direction falls to the min z.
        if (mapMoveDirection == -Vector3.right)
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMaxPos('x');
            }
            else
            {
                sPos = map2.FindMaxPos('x');
            }
        }
        else if (mapMoveDirection == Vector3.right)
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMinPos('x');
            }
            else
            {
                sPos = map2.FindMinPos('x');
            }
        }
        else if (mapMoveDirection == -Vector3.forward)
        {
            if (oldMap == map1.parent.gameObject)
            {
                 sPos= map1.FindMaxPos('z');
            }
            else
            {
                sPos= map2.FindMaxPos('z');
            }
        }
        else
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMinPos('z');
            }
            else
            {
                sPos = map2.FindMinPos('z');
            }
        }

        // The group the player is not on is rebuilt, so the two groups alternate and the current
        // one is never overwritten.
        if (oldMap == map1.parent.gameObject)
        {
            map2.createPlatform(sPos, fingerevent.playerForwardDirection);
        }
        else
        {
            map1.createPlatform(sPos, fingerevent.playerForwardDirection);
        }

        yield return 0;
    }

    public void produceNextMapAsync(bool isWaited)
    {
        StartCoroutine(produceNextMap(isWaited));
    }

    //判断是否需要转弯
    public bool isTurnPoint(Vector3 playerpos)
    {

        // Caches the position in playerPosition as a side effect.
        playerPosition = playerpos;
        // The axis checked follows mapMoveDirection, and only the group matching oldMap is asked,
        // so at most one call in each pair runs.
        if (mapMoveDirection.x != 0)
        {
            if (oldMap == map1.parent.gameObject)
            {
                if (map1.isTurnPoint('x', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
            if (oldMap == map2.parent.gameObject)
            {
                if (map2.isTurnPoint('x', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
        }
        else if (mapMoveDirection.z != 0)
        {
            if (oldMap == map1.parent.gameObject)
            {
                if (map1.isTurnPoint('z', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
            if (oldMap == map2.parent.gameObject)
            {
                if (map2.isTurnPoint('z', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
        }
        return false;
    }
    //判断是否应该在地图加载最后一个指引盒子
    public bool isReadyTurn(Vector3 playerpos)
    {

        playerPosition = playerpos;
        // Same group and axis selection as isTurnPoint, asking isReadyTurn instead.
        if (mapMoveDirection.x != 0)
        {
            if (oldMap == map1.parent.gameObject)
            {
                if (map1.isReadyTurn('x', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
            if (oldMap == map2.parent.gameObject)
            {
                if (map2.isReadyTurn('x', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
        }
        else if (mapMoveDirection.z != 0)
        {
            if (oldMap == map1.parent.gameObject)
            {
                if (map1.isReadyTurn('z', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
            if (oldMap == map2.parent.gameObject)
            {
                if (map2.isReadyTurn('z', playerPosition, mapMoveDirection))
                {
                    return true;
                }
            }
        }
        return false;
    }




    //每次转弯都会调用MapCreate,pr记录每次转弯是否正确，通过报告给中央处理系统
    public void updateMapGuide(DIRECTION tD)
    {
        // A turn that matches the expected entry at the current index advances the index; once the
        // whole sequence is done, the destination is spawned.
        if (MapGuide.getDirection(MapGuide.getNowPos()) == tD)
        {
            MapGuide.nextDir();
            if (MapGuide.getAchieve())
            {
                //抵达目的地

                StartCoroutine(produceDistination());
            }
        }
        else
        {
            // A wrong turn makes MapGuide replace the sequence with a new random one of the same
            // length or up to two entries longer.
            MapGuide.AddDir();
        }
    }
    private IEnumerator produceDistination()
    {
        // Direction is read again so the destination is placed along the player's present heading.
        RefreshMapDirection(player.transform.eulerAngles);
        Vector3 sPos;
        Quaternion rota = Quaternion.identity;
        //生成目的地 
        if (mapMoveDirection == -Vector3.right)
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMaxPos('x');
            }
            else
            {
                sPos = map2.FindMaxPos('x');
            }
            sPos.x += tilelen;
        }
        else if (mapMoveDirection == Vector3.right)
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMinPos('x');
            }
            else
            {
                sPos = map2.FindMinPos('x');
            }
            sPos.x -= tilelen;
            rota = Quaternion.AngleAxis(180, Vector3.up);
        }
        else if (mapMoveDirection == -Vector3.forward)
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMaxPos('z');
            }
            else
            {
                sPos = map2.FindMaxPos('z');
            }
            sPos.z += tilelen;
            rota = Quaternion.AngleAxis(-90, Vector3.up);
        }
        else
        {
            if (oldMap == map1.parent.gameObject)
            {
                sPos = map1.FindMinPos('z');
            }
            else
            {
                sPos = map2.FindMinPos('z');
            }
            sPos.z -= tilelen;
            rota = Quaternion.AngleAxis(90, Vector3.up);
        }

        // The destination is created through the current group, not the idle one.
        if (oldMap == map1.parent.gameObject)
        {
            map1.createDistination(sPos, rota);
        }
        else
        {
            map2.createDistination(sPos, rota);
        }

        yield return 0;
    }

    //关闭目的地
    public static void cancelDistination()
    {        
        // map1 takes precedence: map2's destination is looked at only when map1 has none, and only
        // its child particle effect is hidden.
        if (map1.distination != null)
        {
            ParticleSystem distinationEffect = map1.distination.GetComponentInChildren<ParticleSystem>();
            if (distinationEffect != null)
            {
                distinationEffect.gameObject.SetActive(false);
            }
        }
        else if (map2.distination != null)
        {
            ParticleSystem distinationEffect = map2.distination.GetComponentInChildren<ParticleSystem>();
            if (distinationEffect != null)
            {
                distinationEffect.gameObject.SetActive(false);
            }
        }
    }
    
}
