using UnityEngine;

/// <summary>
/// The player's control on Danbo: runs forward through the CharacterController, turns at turn
/// pieces, jumps, steers by tilt, delivers the letter at the destination and times the item
/// effects.
/// </summary>
public class FingerEvent : MonoBehaviour
{
    public float speed = 10f;                   //前进速度(每秒)
    public float jumpSpeed = 8f;                //起跳速度
    public float gravity = 20f;
    public float flyTime = 5f;                  //竹蜻蜓持续时间
    public float flyHeight = 3f;                //竹蜻蜓升起高度
    public float godTime = 5f;                  //药持续时间
    public float poisongTime = 5f;              //蘑菇持续时间
    public MapCreate mapCreate;

    public Vector3 playerForwardDirection;      //由MapCreate.RefreshMapDirection设置
    public GameObject nowMap;                   //离玩家最近的路段(map1或map2)

    public bool isLife = true;
    public bool isGround;
    public bool isJump;
    public static bool isFly;
    public bool isPoisong;
    public bool isGod;

    private CharacterController controller;
    private float verticalSpeed;
    private float sensitive;
    private float flyLeft;
    private float godLeft;
    private float poisongLeft;

    private bool touchDowned;
    private Vector2 touchDownPos;

    void Start()
    {
        controller = GetComponent<CharacterController>();
        // Read as MenuSet reads it, so an unsaved value gives 0 and tilt does nothing.
        sensitive = PlayerPrefs.GetFloat("Sensitive", 0);
    }

    void Update()
    {
        if (MapGuide.gameStatus != GameStatus.RUN || !isLife)
        {
            return;
        }

        // Timers count only while running, so a pause does not use them up.
        float dt = Time.deltaTime;
        flyLeft -= dt;
        godLeft -= dt;
        poisongLeft -= dt;
        if (flyLeft <= 0) isFly = false;
        if (godLeft <= 0) isGod = false;
        if (poisongLeft <= 0) isPoisong = false;

        isGround = controller.isGrounded;
        isJump = false;                         // true only in the frame a jump starts
        if (isGround)
        {
            verticalSpeed = 0;
        }

        bool left = Input.GetKeyDown(KeyCode.A);
        bool right = Input.GetKeyDown(KeyCode.D);
        bool up = Input.GetKeyDown(KeyCode.Space);
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                touchDowned = true;
                touchDownPos = touch.position;
            }
            if (touch.phase == TouchPhase.Ended && touchDowned)
            {
                // A mostly horizontal swipe is a turn, an upward one a jump.
                Vector2 offset = touch.position - touchDownPos;
                if (Mathf.Abs(offset.x) > Mathf.Abs(offset.y))
                {
                    left = offset.x < 0;
                    right = offset.x > 0;
                }
                else if (offset.y > 0)
                {
                    up = true;
                }
                touchDowned = false;
            }
        }

        // isTurnPoint is true only the first time it is asked within one tile before the turn
        // piece's centre to 1.5 past it. In flight it is asked about a point one tile behind the
        // player, so the turn comes once the player reaches the centre.
        if (isFly)
        {
            if (mapCreate.isTurnPoint(transform.position - transform.forward * MapCreate.tilelen))
            {
                Turn(MapGuide.getDirection(MapGuide.getNowPos()));
            }
        }
        else if (left && mapCreate.isTurnPoint(transform.position))
        {
            Turn(DIRECTION.LEFT);
        }
        else if (right && mapCreate.isTurnPoint(transform.position))
        {
            Turn(DIRECTION.RIGHT);
        }

        if (up && isGround)
        {
            isJump = true;
            verticalSpeed = jumpSpeed;
        }

        nowMap = NearestMap();

        Vector3 move = transform.forward * speed + transform.right * Input.acceleration.x * sensitive;
        if (!isFly)
        {
            verticalSpeed -= gravity * dt;
            move.y = verticalSpeed;
        }
        controller.Move(move * dt);
    }

    //转弯90度，报告给MapCreate并生成新方向上的下一个路段
    void Turn(DIRECTION dir)
    {
        if (dir == DIRECTION.LEFT)
        {
            transform.Rotate(new Vector3(0f, -90f, 0f));
        }
        else
        {
            transform.Rotate(new Vector3(0f, 90f, 0f));
        }
        mapCreate.updateMapGuide(dir);
        mapCreate.produceNextMapAsync(false);
    }

    /// <summary>
    /// The stretch, map1 or map2, that has the piece nearest the player, measured to each piece's
    /// position.
    /// </summary>
    GameObject NearestMap()
    {
        GameObject nearest = nowMap;
        float best = float.MaxValue;
        GameObject[] maps = { GameObject.Find("map1"), GameObject.Find("map2") };
        for (int m = 0; m < maps.Length; m++)
        {
            Transform parent = maps[m].transform;
            for (int i = 0; i < parent.childCount; i++)
            {
                float dis = (parent.GetChild(i).position - transform.position).sqrMagnitude;
                if (dis < best)
                {
                    best = dis;
                    nearest = maps[m];
                }
            }
        }
        return nearest;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!other.name.Equals(MapCreate.distination.name + "(Clone)"))
        {
            return;
        }
        //送达信件
        if (MapGuide.NormalOrUrgent)
        {
            Score.FinishUrgentTask(MapGuide.getTimeBlank());
        }
        else
        {
            Score.FinishNormalTask(MapGuide.getTimeBlank());
        }
        MessageUI.playIndex = 2;
        MapCreate.cancelDistination();
        if (!MapGuide.receiveNextTask())
        {
            MapGuide.gameStatus = GameStatus.OVER;
        }
    }

    public GameObject getNowMap()
    {
        return nowMap;
    }

    public bool getLife()
    {
        return isLife;
    }

    //竹蜻蜓：升起flyHeight；飞行期间没有重力，在每个转弯处按指引自动转向
    public void StartAutoFly()
    {
        isFly = true;
        flyLeft = flyTime;
        verticalSpeed = 0;
        controller.Move(Vector3.up * flyHeight);
    }

    public void startGod()
    {
        isGod = true;
        godLeft = godTime;
    }

    public void startPoisong()
    {
        isPoisong = true;
        poisongLeft = poisongTime;
    }
}
