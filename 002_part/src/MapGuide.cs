/*
 * Tracks the delivery task: it picks normal or urgent letters from per-level counts, generates a
 * random left/right turn sequence and counts down a time limit. FixedUpdate advances the clock
 * only while running. On timeout or NowTaskFail, an urgent letter ends the game, while a normal
 * one moves on to the next task and ends the game only when none remain. MapCreate.updateMapGuide
 * walks the sequence through getDirection, nextDir and getAchieve. All state is static and
 * correctDir is created in Start, so Start must run before the other calls.
 */
using UnityEngine;

public class MapGuide : MonoBehaviour
{
    //游戏状态
    public static GameStatus gameStatus;

    //使用int来表示相应方向
    private static DIRECTION[] correctDir;          //存储正确地转向方向
    private static int nowPos;
    /// <summary>
    /// x and y bound the number of turns in a sequence.
    /// </summary>
    private static Vector2 step;       //通过输入参数来决定转向数的范围

    /// <summary>
    /// Letters of each type still to be handed out; receiveNextTask takes one per task.
    /// </summary>
    private static int normal;//总normal
    private static int urgent;
    /// <summary>
    /// True means the current letter is urgent.
    /// </summary>
    public static bool NormalOrUrgent;
    private static float timeLimit;       //用于记录该黑白序列所需要的总时间间隔
    private static float timeLength;      //用于记录更新新的随机数组所重新计算的timeLimit的间隔
    private static float usedTime;        //用于统计已数过的时间

    private static int lv=1;


    // Use this for initialization
    void Start()
    {
        gameStatus = GameStatus.RUN;
        // The level index defaults to 0 when none is stored; every key below is built from it.
        lv = PlayerPrefs.GetInt("nowBarri", 0);
        step.x = PlayerPrefs.GetFloat("Barri" + lv + "StepLimitX");
        step.y = PlayerPrefs.GetFloat("Barri" + lv + "StepLimitY");
        normal = PlayerPrefs.GetInt("Barri" + lv + "Normal");
        urgent = PlayerPrefs.GetInt("Barri" + lv + "Urgent");
        timeLength = PlayerPrefs.GetFloat("Barri" + lv + "timeLenght");

        Score.InitScore(lv, normal, urgent, normal + urgent);
        //随机颜色序列初始化
        receiveNextTask();


    }
    void FixedUpdate()
    {
        if(gameStatus != GameStatus.RUN)
        {
            return ;
        }
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
        usedTime += Time.deltaTime;
        if (usedTime > timeLimit)
        {
            MapCreate.cancelDistination();
			GameUI.isFail = true;
            GameUI.FailLetterType = NormalOrUrgent;

			// A timeout sets playIndex 0, while NowTaskFail sets 1.
			MessageUI.playIndex = 0;

            //如果是急送信会直接结束游戏
            if (NormalOrUrgent)
            {
                gameStatus = GameStatus.OVER;
            }
            else if (!receiveNextTask())
            {
                gameStatus = GameStatus.OVER;
            }
        }
    }

    public static bool receiveNextTask()
    {
		// When both counts are used up, nothing changes and false is returned.
		if (!chooseLetterType()) {
						return false;		
				}
        if (NormalOrUrgent)
        {
            urgent--;
        }
        else
        {
            normal--;
        }

        nowPos = 0;     //指向序列开始位置
        producePath();	//随机生成序列   
        usedTime = 0;
        // This replaces producePath's length*8. For example, timeLength 6 with 4 turns gives 24 s.
        timeLimit = timeLength * correctDir.Length; 
		return true;
    }

    //随机生成转弯序列
    private static void producePath()
    {
		// The float draw is truncated, so step 3 to 7 gives lengths 3 to 6, and 7 only on an exact
		// draw of the maximum.
		correctDir = new DIRECTION[(int)Random.Range(step.x, step.y)];
		for (int i = 0; i < correctDir.Length; i++) {
						if (Random.Range (0.0f, 1.0f) < 0.5)
				correctDir [i] = DIRECTION.LEFT;
						else
				correctDir [i] = DIRECTION.RIGHT;
				}

        timeLimit = correctDir.Length * 8;
    }
    //挑选信件类型
    private static bool chooseLetterType()
    {
        // With both kinds left, a letter is urgent 20% of the time; when one kind is used up, the
        // other is forced.
        NormalOrUrgent = Random.value >= 0.8f;
        if (normal > 0 || urgent > 0)
        {
            if (normal > 0 && urgent > 0)
            {
                return true;
            }
            else
            {
                if (normal <= 0)
                {
                    NormalOrUrgent = true;
                }
                else
                {
                    NormalOrUrgent = false;
                }
                return true;
            }


        }
        return false;
    }
    //通过索引值来读取相应方向
    public static DIRECTION getDirection(int i)
    {
        return correctDir[i];
    }

    public static int getNowPos()
    {
        // Once the sequence is finished, index 0 is reported instead of an out-of-range position.
        if (nowPos < correctDir.Length)
        {
			return nowPos;	
		}
        else
        {
            return 0;
        }
    }

    public static bool nextDir()
    {
        // Stops at Length, so the index can reach the end but never pass it; false means it was
        // already there.
        if (nowPos < correctDir.Length)
        {
            nowPos++; 
            return true;
        }
        return false;
    }
    //转错方向，增加指引盒子
    public static void AddDir()
    {
        // Random.Range with ints excludes the maximum, so 0 to 2 entries are added; every entry is
        // drawn afresh and nowPos is left as it is.
        correctDir = new DIRECTION[correctDir.Length + Random.Range(0, 3)];
        for (int i = 0; i < correctDir.Length; i++)
        {
            if (Random.Range(0.0f, 1.0f) < 0.5)
                correctDir[i] = DIRECTION.LEFT;
            else
                correctDir[i] = DIRECTION.RIGHT;
        }

    }

    //检查时间是否完成
    public static bool checkTimeLimit()
    {
        if (usedTime > timeLimit)
        {
            return true;
        }
        return false;
    }

    //增加时间限制
    public static void increaseTime(float n)
    {
        timeLimit += n;
    }
    //减少时间限制
    public static void decreaseTime(float n)
    {
        timeLimit -= n;
    }

    //查看剩余时间
    public static float getTimeBlank()
    {
        // Goes negative once usedTime passes timeLimit.
        return timeLimit - usedTime;
    }

    //是否完成路标序列
    public static bool getAchieve()
    {
        if (nowPos < correctDir.Length)
        {
            return false;
        }
        return true;
    }
	
    public static int getLetterNum()
    {
		int nowletter = 0;
		if (normal > 0)
				nowletter += normal;
		if (urgent > 0)
				nowletter += urgent;
		return nowletter;
    }
    //用顺时针圆条来表示剩余时间
    public static float getTimeBlankPercent()
    {
        // Fraction of time left: 6 s left of 24 gives 0.25.
        return ((timeLimit - usedTime) / timeLimit);
    }
    //当前任务失败，加载下一个任务
    public static void NowTaskFail()
    {
        MapCreate.cancelDistination();
        GameUI.isFail = true;
        GameUI.FailLetterType = NormalOrUrgent;

        // Same failure path as a timeout, but with playIndex 1.
        MessageUI.playIndex = 1;

        //如果是急送信会直接结束游戏
        if (NormalOrUrgent)
        {
            gameStatus = GameStatus.OVER;
        }
        else if (!receiveNextTask())
        {
            gameStatus = GameStatus.OVER;
        }
    }
	


    public static bool isNoTime()
    {
        // True once fewer than 10 seconds remain, including after the limit has passed.
        if ((timeLimit - usedTime) < 10)
        {
            return true;
        }
        return false;
    }
}
