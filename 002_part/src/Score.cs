/*
 * Collects task and coin results during a level and, once the game is over, turns them into a rank
 * from 1 (best) to 7. It keeps the best rank per level in PlayerPrefs, then loads the Score scene.
 */
using UnityEngine;
using System.Collections;

public class Score : MonoBehaviour
{
    public static int normalNum;
    public static int urgentNum;
    public static int finishNormalNum;
    public static int finishUrgentNum;
    private static int cancelNum;

    public static float timeCount;
    public static int coinNum;

    public static int level;
    private static int barri;

    private static int taskCount = 0;
    private static bool isCalculate;


    public static void InitScore(int barriLv, int nor, int urg, int count)
    {
        barri = barriLv;
        normalNum = nor;
        urgentNum = urg;
        taskCount = count;
        finishNormalNum = 0;
        finishUrgentNum = 0;
        timeCount = 0;
        coinNum = 0;

        // Every task counts as cancelled until a Finish call takes it off.
        cancelNum = count;

        isCalculate = false;
    }

    public static void FinishNormalTask(float time)
    {
        timeCount += time;
        finishNormalNum++;
        cancelNum--;
    }

    public static void FinishUrgentTask(float time)
    {
        timeCount += time;
        finishUrgentNum++;
        cancelNum--;
    }
    void Update()
    {
        // isCalculate makes this run once per InitScore.
        if (MapGuide.gameStatus== GameStatus.OVER && !isCalculate)
        {
            isCalculate = true;
            coinNum = PlayerStatus.inventory[(int)ITEMTYPE.COIN];
            StartCoroutine(calculateScore());
        }
    }

    IEnumerator calculateScore()
    {
        float  coinScore = coinNum * 7;
        float  taskScore = finishNormalNum * 1500 + finishUrgentNum *3000 - cancelNum * 400;
        float  timeScore = (timeCount*0.48f)/12 *1000;
        // The maximum is the letters' values plus 1500 per task: for 2 normal and 1 urgent it is
        // 3000 + 3000 + 4500 = 10500. Finishing all three with 100 coins and 60 s gives (700 +
        // 6000 + 2400) / 10500 ≈ 0.87, which is rank 4.
        float all = normalNum*1500 + urgentNum*3000 + taskCount*1500;
        float score = (coinScore + taskScore + timeScore)/all;

        if(score > 0.98f)
        {
            level = 1;
        }
        else if(score > 0.95f)
        {
            level = 2;
        }
        else if(score > 0.9f)
        {
            level = 3;
        }
        else if( score>0.8f)
        {
            level = 4;
        }
        else if( score>0.7f)
        {
            level = 5;
        }
        else if (score > 0.6f)
        {
            level = 6;
        } 
        else
        {
            level = 7;
        }
        // A stored 0 means no rank yet; otherwise the new rank is kept only if it is lower, which
        // means better.
        int temp = PlayerPrefs.GetInt("Barri" + barri + "score", 0);
        if(temp==0)
            PlayerPrefs.SetInt("Barri" + barri + "score", level);
		else if(level<temp)
        {
            PlayerPrefs.DeleteKey("Barri" + barri + "score");
            PlayerPrefs.SetInt("Barri" + barri + "score", level);
        }
        PlayerPrefs.Save();

        // Waits 1.5 s, then loads the Score scene asynchronously.
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevelAsync("Score");


        yield return 0;
    }
}
