/*
 * Builds and manages one stretch of map made of Tile objects under a single root object.
 * createPlatform lays the pieces out as if heading along +x: a back arm of road tiles, one turn
 * piece (TROAD or CROSSROAD) at back[backLen-1], left and right arms leaving the turn along +z and
 * -z and, for a crossroad only, a front arm along +x, then rotates the root to the player's
 * heading. Road tiles start as placeholders; UpdateShowALL swaps in real prefabs near the player
 * and destroys far ones. isTurnPoint, isReadyTurn and getRoadType read the turn piece, so
 * createPlatform must run first.
 */
using UnityEngine;
using System;

public class TileGroup
{
    /*======================*/

    public bool isLife;

    public Tile[] left;
    public Tile[] right;
    public Tile[] front;
    public Tile[] back;//指向终点的点，也应该是memDist的方向->(-1,-1)(backLen-1)

    /// <summary>
    /// End marker spawned by createDistination, destroyed by InitPlatform and counted by FindMaxPos
    /// and FindMinPos.
    /// </summary>
    public GameObject distination;
    public GameObject parent;
    public float tileLen;

    int leftLen;  //这个路段的长度
    int rightLen;
    int frontLen; //不包括(-1,-1)的tile
    /// <summary>
    /// The back arm holds backLen - 1 road tiles plus the turn piece at index backLen - 1; frontLen
    /// is forced to 0 unless that piece is a crossroad.
    /// </summary>
    int backLen;

    /// <summary>
    /// Bounds for randomRoadLength; Random.Range with ints excludes the upper bound, so arm lengths
    /// run 5..10 and the back length 5..9, all within the Len-sized arrays.
    /// </summary>
    int Lmin;
    int Lmax;
    int Rmin;
    int Rmax;
    int Fmin;
    int Fmax;
    int Bmin;
    int Bmax;

    /// <summary>
    /// Size of every tile array, read in the constructor and InitPlatform; it must stay at least
    /// the largest length randomRoadLength can draw, or tile indexing runs past the arrays.
    /// </summary>
    public static int Len = 10;//初始为10

    /// <summary>
    /// Bridge counters consumed by RandomRoadType: after a piece 2 come bridgeHead pieces 3,
    /// bridgeLen pieces 4, then a 5 and a 6 from bridgeTail.
    /// </summary>
    int bridgeLen;   //桥长
    int bridgeHead;  //桥头长度
    int bridgeTail;  //桥尾长度

    public static float BridgeChance = 0.25f;//桥的概率
    public static float UpRoadChance = 0.25f;
    /// <summary>
    /// Set after an upslope piece 7 so the next piece is forced to 8.
    /// </summary>
    bool isuproadRe;
    /// <summary>
    /// Cleared by isTurnPoint on its first hit so the turn is reported once per createPlatform.
    /// </summary>
    public bool turn = true;

    /*======================*/

    public TileGroup(string name, Vector3 pos, float tLen)
    {
        tileLen = tLen;
        // Root of the group: every tile, the turn piece and the end marker are parented to it, so
        // Move and the heading rotation act on all of them.
        parent = MonoBehaviour.Instantiate(MapCreate.emptyObject, pos, MapCreate.emptyObject.transform.rotation) as GameObject;
        parent.name = name;

        left = new Tile[Len];
        right = new Tile[Len];
        front = new Tile[Len];
        back = new Tile[Len];

        for (int i = 0; i < Len; i++)
        {
            left[i] = new Tile();
            right[i] = new Tile();
            front[i] = new Tile();
            back[i] = new Tile();
        }


        Lmin = 5;
        Lmax = 11;
        Rmin = 5;
        Rmax = 11;
        Fmin = 5;
        Fmax = 11;
        Bmin = 5;
        Bmax = 10;
    }

    /*======================*/


    public bool createPlatform(Vector3 sPos, Vector3 playerDirection)
    {
        // Running this again reuses the group: the root moves to sPos, turn is re-armed, new
        // lengths are drawn, and InitPlatform clears objects in all Len slots, so the old lengths
        // do not matter.
        parent.transform.position = sPos;
        turn = true;

        randomRoadLength();//随机大小块所构成的道片数量(大转、直线)
        InitPlatform();//消除地图块

        //初始化地图   

        Vector3 pos = sPos;

        // pos is passed by value, so the advance inside produceRoadTile stays there; back tiles
        // land at sPos.x + tileLen up to + (backLen - 1) * tileLen, and the next line moves pos to
        // the turn slot. With tileLen 10 and backLen 7: tiles at +10..+60, turn piece at +70.
        produceRoadTile(back, backLen - 1, pos);
        if (back[0].transform == null) Debug.Log("null");
        pos.x += tileLen * backLen;

        // The turn piece is the prefab itself, not a placeholder, and it sits outside the backLen
        // - 1 tiles that UpdateShowALL walks, so it is never swapped or culled there.
        randomTileGroupType(backLen - 1, pos);//随机大转

        //是否产生front
        if (back[backLen - 1].type == TileType.CROSSROAD)
            produceRoadTile(front, frontLen, pos);
        else frontLen = 0;//大转后直线长度为0

        // Both arms start from the turn slot; produceRoadTile steps left along +z and right along
        // -z.
        produceRoadTile(left, leftLen, pos);
        produceRoadTile(right, rightLen, pos);

        // Tiles were placed in world space before this, so rotating the root about sPos turns the
        // whole layout to the heading. Components are compared exactly with 1 and -1; a heading
        // matching none of them leaves the layout along +x.
        if (playerDirection.x == 1)//根据玩家方向根据块组与玩家的方向
        {   //不需旋转
        }
        else if (playerDirection.x == -1)
        {
            parent.transform.Rotate(new Vector3(0f, 180f, 0f));
        }
        else if (playerDirection.z == 1)
        {
            parent.transform.Rotate(new Vector3(0f, -90f, 0f));
        }
        else if (playerDirection.z == -1)
        {
            parent.transform.Rotate(new Vector3(0f, 90f, 0f));
        }

        isLife = true;
        return true;
    }
    //选择路段的类型
    int RandomRoadType(int i, int p)
    {
        // Pending sequences come first, in this order: the forced 8 after a 7, then the bridge
        // pieces 3, 4, 5, 6; only when none is pending is a new piece drawn.
        if (isuproadRe)
        {
            isuproadRe = false;
            return 8;
        }

        if (bridgeHead > 0)//桥
        {
            bridgeHead--;
            return 3;
        }

        if (bridgeLen > 0)
        {
            bridgeLen--;
            return 4;
        }

        if (bridgeTail > 0)
        {
            if (bridgeTail == 2)
            {
                bridgeTail--;
                return 5;
            }
            bridgeTail--;
            return 6;
        }

        float random = UnityEngine.Random.value;
        // The draw is split into bands: terrain obstacle, bridge, upslope, else plain road 0.
        // While FingerEvent.isFly is set the first band is skipped but still subtracted, so those
        // low draws go negative and land in the bridge or upslope case when room allows.
        if (random < MapCreate.TerrainObstacleChance && !FingerEvent.isFly)
        {
            // Safe mode gives plain road 0, which can carry items, instead of the item-free piece
            // 1.
            if (MapCreate.isSafe)
                return 0;
            else
                return 1;
        }

        random -= MapCreate.TerrainObstacleChance;

        // A bridge needs more than 5 pieces left and spans 4 + bridgeLen pieces: start, head,
        // bridgeLen spans and two tail pieces. bridgeLen tops out at p - i - 4, so the bridge
        // always ends by the arm's end; with p = 9, i = 2 it is 1..3, using at most 7 = p - i
        // pieces.
        if (p - i > 5 && random < BridgeChance)
        {
            bridgeLen = 1 + UnityEngine.Random.Range(0, p - i - 4);
            bridgeHead = 1;
            bridgeTail = 2;
            return 2;
        }
        random -= BridgeChance;

        // An upslope needs more than 2 pieces left so the forced 8 still fits after it.
        if (p - i > 2 && random < UpRoadChance)
        {
            isuproadRe = true;
            return 7;
        }

        return 0;
    }
    /*======================*/
    void produceRoadTile(Tile[] tiles, int p, Vector3 pos)//第pos个位置随机产生一个道路tile
    {
        // Every bridge and upslope started in an arm is sized to finish inside it, so the other
        // counters are already zero when a new arm begins.
        bridgeLen = 0;

        for (int i = 0; i < p; i++)
        {
            // The arm is identified by reference, which sets its step direction: left +z, right
            // -z, front and back +x.
            if (tiles == left)
            {
                pos.z += tileLen;
            }
            else if (tiles == right)
            {
                pos.z -= tileLen;
            }
            else
            {
                pos.x += tileLen;
            }

            // RandomRoadType advances the bridge and upslope state, so tiles must be filled in
            // order.
            int RecordIndex = RandomRoadType(i, p);

            // An empty placeholder with the road prefab's rotation; Tile.Show replaces it with
            // MapCreate.road[RecordIndex] once the player comes near.
            tiles[i].transform = (MonoBehaviour.Instantiate(MapCreate.emptyObject, pos, MapCreate.road[RecordIndex].transform.rotation) as GameObject).transform;

            tiles[i].show = false;
            tiles[i].RecordIndex = RecordIndex;
            tiles[i].type = TileType.ROAD;
            // Items need transform, RecordIndex and type set first, and are laid out along world x
            // before the rotation below, which then turns them with the tile as its children.
            tiles[i].createPropOrObstacle();

            if (tiles == right)
            {
                tiles[i].transform.Rotate(new Vector3(0f, 90f, 0f));
            }
            else if (tiles == left)
                tiles[i].transform.Rotate(new Vector3(0f, -90f, 0f));

            tiles[i].transform.parent = parent.transform;
        }
    }





    /*======================*/
    //显示或销毁
    public void UpdateShowALL(Vector3 playerPos)
    {
        // Only road tiles are walked; front is included only when the turn piece is a crossroad.
        UpdateShow(back, backLen - 1, playerPos);

        if (back[backLen - 1].type == TileType.CROSSROAD)
            UpdateShow(front, frontLen, playerPos);
        UpdateShow(left, leftLen, playerPos);
        UpdateShow(right, rightLen, playerPos);

    }

    public void UpdateShow(Tile[] tiles, int tlen, Vector3 playerPos)
    {
        int i = 0;
        float temp = 0;

        for (i = 0; i < tlen; i++)
        {
            // Tiles destroyed below are marked EMPTY and skipped from then on; only createPlatform
            // fills the slot again.
            if (tiles[i].type == TileType.EMPTY) continue;//???出现未初始化的空tile

            // Distances are squared and horizontal: a tile is shown within 40 units and destroyed
            // past 50, and between the two it is left as it is, so a player near one edge does not
            // flip it each frame. At 45 units, 2025 matches neither test.
            temp = CalcDistance(playerPos, tiles[i].transform.position);

            if (tiles[i].show == false && temp <= 1600)//显示道片40^2
            {
                tiles[i].Show();
                // Show creates an unparented object, so it is hooked back under the root.
                tiles[i].transform.parent = parent.transform;
            }
            else if (tiles[i].show == true && temp > 2500)//销毁道片50^2
            {
                MonoBehaviour.Destroy(tiles[i].transform.gameObject);
                tiles[i].type = TileType.EMPTY;
                tiles[i].propNum = 0;
            }
            else
            {
                continue;
            }
        }
    }


    //求到达目的地的大概距离(无开方者)
    float CalcDistance(Vector3 pos1, Vector3 pos2)
    {
        pos2 -= pos1;

        return pos2.x * pos2.x + pos2.z * pos2.z;
    }

    //产生终点
    public void createDistination(Vector3 pos, Quaternion ro)
    {
        distination = MonoBehaviour.Instantiate(MapCreate.distination, pos, ro) as GameObject;
        distination.transform.parent = parent.transform;//动态生成的物件
    }

    /*======================*/

    //选择路段的类型正常，大转又分为四个类型

    void randomTileGroupType(int ind, Vector3 pos)
    {
        int r;
        // Half the time a random TROAD prefab, otherwise a random crossroad prefab; either is
        // instantiated with its own rotation, and its type decides whether a front arm is built.
        if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
        {
            r = UnityEngine.Random.Range(0, MapCreate.Troad.Length);
            back[ind].transform = (MonoBehaviour.Instantiate(MapCreate.Troad[r], pos, MapCreate.Troad[r].transform.rotation) as GameObject).transform;
            back[ind].show = false;
            back[ind].type = TileType.TROAD;


        }
        else
        {
            r = UnityEngine.Random.Range(0, MapCreate.crossRoad.Length);
            back[ind].transform = (MonoBehaviour.Instantiate(MapCreate.crossRoad[r], pos, MapCreate.crossRoad[r].transform.rotation) as GameObject).transform;
            back[ind].show = false;
            back[ind].type = TileType.CROSSROAD;
        }

        back[ind].transform.parent = parent.transform; //动态生成的物件

    }

    /*======================*/



    //销毁
    void InitPlatform()
    {
        if (distination != null)
        {
            MonoBehaviour.Destroy(distination.gameObject);
        }
        for (int i = 0; i < Len; i++)
        {
            if (left[i].transform != null)
            {
                MonoBehaviour.Destroy(left[i].transform.gameObject);
            }
            if (right[i].transform != null)
            {
                MonoBehaviour.Destroy(right[i].transform.gameObject);
            }
            if (front[i].transform != null)
            {
                MonoBehaviour.Destroy(front[i].transform.gameObject);
            }
            if (back[i].transform != null)
            {
                MonoBehaviour.Destroy(back[i].transform.gameObject);
            }
        }
    }

    //随机大小块所构成的道片数量
    void randomRoadLength()
    {
        leftLen = UnityEngine.Random.Range(Lmin, Lmax);
        rightLen = UnityEngine.Random.Range(Rmin, Rmax);
        frontLen = UnityEngine.Random.Range(Fmin, Fmax);
        backLen = UnityEngine.Random.Range(Bmin, Bmax);
    }

    //平移
    public void Move(Vector3 move)
    {
        // Translating the root carries every tile, item and end marker parented under it.
        parent.transform.Translate(move, Space.World);

    }

    //销毁
    public bool Destroy()
    {
        // Uses the current lengths and marks each slot EMPTY so UpdateShow skips it; the arrays
        // stay for the next createPlatform, and isLife drops to false.
        for (int i = 0; i < leftLen; i++)
        {
            if (left[i].transform != null)
            {
                MonoBehaviour.Destroy(left[i].transform.gameObject);
            }
            left[i].type = TileType.EMPTY;
        }
        for (int i = 0; i < rightLen; i++)
        {
            if (right[i].transform != null)
            {
                MonoBehaviour.Destroy(right[i].transform.gameObject);
            }
            right[i].type = TileType.EMPTY;
        }
        for (int i = 0; i < frontLen; i++)
        {
            if (front[i].transform != null)
            {
                MonoBehaviour.Destroy(front[i].transform.gameObject);
            }
            front[i].type = TileType.EMPTY;
        }
        for (int i = 0; i < backLen; i++)
        {
            if (back[i].transform != null)
            {
                MonoBehaviour.Destroy(back[i].transform.gameObject);
            }
            back[i].type = TileType.EMPTY;
        }
        isLife = false;
        return true;
    }
    //寻找指定坐标轴最大数据的位置
    public Vector3 FindMaxPos(char XorZ)
    {
        // Starts every component at float.MinValue and returns the whole position of the object,
        // end marker or tile, with the greatest x or z; the turn piece counts because the back
        // loop runs to backLen. An axis other than 'x' or 'z', or no live object, returns the
        // starting vector.
        Vector3 pos = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        int i;

        if (XorZ == 'x')
        {
            if (distination != null)
            {
                if (distination.transform.position.x > pos.x)
                {
                    pos = distination.transform.position;
                }
            }
            for (i = 0; i < leftLen; i++)
            {
                if (left[i].transform != null)
                {
                    if (left[i].transform.position.x > pos.x)
                    {
                        pos = left[i].transform.position;
                    }
                }
            }

            for (i = 0; i < rightLen; i++)
            {
                if (right[i].transform != null)
                {
                    if (right[i].transform.position.x > pos.x)
                    {
                        pos = right[i].transform.position;
                    }
                }
            }

            for (i = 0; i < frontLen; i++)
            {
                if (front[i].transform != null)
                {
                    if (front[i].transform.position.x > pos.x)
                    {
                        pos = front[i].transform.position;
                    }
                }
            }

            for (i = 0; i < backLen; i++)
            {
                if (back[i].transform != null)
                {
                    if (back[i].transform.position.x > pos.x)
                    {
                        pos = back[i].transform.position;
                    }
                }
            }
        }
        else if (XorZ == 'z')
        {
            if (distination != null)
            {
                if (distination.transform.position.z > pos.z)
                {
                    pos = distination.transform.position;
                }
            }

            for (i = 0; i < leftLen; i++)
            {
                if (left[i].transform != null)
                {
                    if (left[i].transform.position.z > pos.z)
                    {
                        pos = left[i].transform.position;
                    }
                }
            }

            for (i = 0; i < rightLen; i++)
            {
                if (right[i].transform != null)
                {
                    if (right[i].transform.position.z > pos.z)
                    {
                        pos = right[i].transform.position;
                    }
                }
            }

            for (i = 0; i < frontLen; i++)
            {
                if (front[i].transform != null)
                {
                    if (front[i].transform.position.z > pos.z)
                    {
                        pos = front[i].transform.position;
                    }
                }
            }

            for (i = 0; i < backLen; i++)
            {
                if (back[i].transform != null)
                {
                    if (back[i].transform.position.z > pos.z)
                    {
                        pos = back[i].transform.position;
                    }
                }
            }
        }

        return pos;
    }

    //寻找指定坐标轴最小数据的位置
    public Vector3 FindMinPos(char XorZ)
    {
        // Mirror of FindMaxPos: starts at float.MaxValue and keeps the object with the smallest x
        // or z.
        Vector3 pos = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        int i;

        if (XorZ == 'x')
        {
            if (distination != null)
            {
                if (distination.transform.position.x < pos.x)
                {
                    pos = distination.transform.position;
                }
            }

            for (i = 0; i < leftLen; i++)
            {
                if (left[i].transform != null)
                {
                    if (left[i].transform.position.x < pos.x)
                    {
                        pos = left[i].transform.position;
                    }
                }
            }

            for (i = 0; i < rightLen; i++)
            {
                if (right[i].transform != null)
                {
                    if (right[i].transform.position.x < pos.x)
                    {
                        pos = right[i].transform.position;
                    }
                }
            }

            for (i = 0; i < frontLen; i++)
            {
                if (front[i].transform != null)
                {
                    if (front[i].transform.position.x < pos.x)
                    {
                        pos = front[i].transform.position;
                    }
                }
            }

            for (i = 0; i < backLen; i++)
            {
                if (back[i].transform != null)
                {
                    if (back[i].transform.position.x < pos.x)
                    {
                        pos = back[i].transform.position;
                    }
                }
            }
        }
        else if (XorZ == 'z')
        {
            if (distination != null)
            {
                if (distination.transform.position.z < pos.z)
                {
                    pos = distination.transform.position;
                }
            }

            for (i = 0; i < leftLen; i++)
            {
                if (left[i].transform != null)
                {
                    if (left[i].transform.position.z < pos.z)
                    {
                        pos = left[i].transform.position;
                    }
                }
            }

            for (i = 0; i < rightLen; i++)
            {
                if (right[i].transform != null)
                {
                    if (right[i].transform.position.z < pos.z)
                    {
                        pos = right[i].transform.position;
                    }
                }
            }

            for (i = 0; i < frontLen; i++)
            {
                if (front[i].transform != null)
                {
                    if (front[i].transform.position.z < pos.z)
                    {
                        pos = front[i].transform.position;
                    }
                }
            }

            for (i = 0; i < backLen; i++)
            {
                if (back[i].transform != null)
                {
                    if (back[i].transform.position.z < pos.z)
                    {
                        pos = back[i].transform.position;
                    }
                }
            }
        }

        return pos;
    }


    //当前点坐标
    //参数：轴、玩家坐标、玩家当前方向
    public bool isTurnPoint(char XorZ, Vector3 playerPos, Vector3 dir)
    {
        if (turn == false) return false;
        bool b = false;
        Vector3 temp;

        //backLen-1是大转弯所在的地图块索引
        //特意来把玩家和终点的坐标相减，是为了把值变成负值，玩家一直朝正方向走，一直减不可能会变成负值，只有到达终点的时候才会是负值，就可以出来了
        if (dir.x == 1 || dir.z == 1)
        {
            temp = playerPos - back[backLen - 1].transform.position;//当前玩家坐标与最大坐标差值(前者比后者更大)
        }
        else
        {
            temp = back[backLen - 1].transform.position - playerPos;//起点坐标与当前玩家坐标差值,到达终点为-2
        }
        // True inside a window around the turn piece along the given axis, from 1.5 units short of
        // its centre to tileLen beyond it. With heading +x and tileLen 10, a player at turn x - 1
        // gives -1 and passes; at turn x + 12, 12 fails.
        if (XorZ == 'x' && temp.x <= tileLen && temp.x > -1.5f)
            b = true;
        else if (XorZ == 'z' && temp.z <= tileLen && temp.z > -1.5f)
            b = true;
        // Clearing turn makes later calls return false until createPlatform re-arms it.
        if (b)
            turn = false;
        return b;
    }
    public bool isReadyTurn(char XorZ, Vector3 playerPos, Vector3 dir)
    {
        Vector3 temp;
        if (dir.x == 1 || dir.z == 1)
            temp = playerPos - back[backLen - 1].transform.position;
        else temp = back[backLen - 1].transform.position - playerPos;
        // True once the player is at most 0.5 past the turn centre; there is no lower bound and no
        // turn flag, so it also holds anywhere before the turn and on every call.
        if (XorZ == 'x' && temp.x <= 0.5f)
            return true;
        else if (XorZ == 'z' && temp.z <= 0.5f)
            return true;
        return false;
    }

    public TileType getRoadType()
    {
        // TROAD or CROSSROAD after createPlatform, EMPTY after Destroy.
        return back[backLen - 1].type;
    }



    /*======================*/
}
