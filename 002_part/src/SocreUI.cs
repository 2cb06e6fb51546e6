/*
 * Results screen. Start adds this round's Score.coinNum to the stored Score total, submits that
 * total to a Google Play leaderboard, and builds six ScoreAnimation rows: coins, finished and
 * unfinished normal counts, finished and unfinished urgent counts, and time. Each OnGUI pass draws
 * every row. Once all six report finished, a sound plays once and the texture for Score.level is
 * shown. The back button and Escape load SelectBarrier. Ad setup, the banner cache and the
 * CheckHideAdd check work as in the other menus.
 */
using System.Collections.Generic;
using UnityEngine;
public class SocreUI : MonoBehaviour
{   const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    private int width, height;
    public GUISkin skin;
    public Texture2D Background;
    private Rect rcbg;

    public Texture2D coin;
    public Texture2D normal;
    public Texture2D urgent;
    public Texture2D failNormal;
    public Texture2D failUrgent;
    public Texture2D chen;
    public Texture2D timeCount;

    public AudioSource scoreSound;

    private ScoreAnimation coinAnim;
    private ScoreAnimation normalLetterAnim;
    private ScoreAnimation failNormalLetterAnim;
    private ScoreAnimation urgentLetterAnim;
    private ScoreAnimation FailUrgentLetterAnim;
    private ScoreAnimation TimeBlankAnim;

    public Texture2D[] level;
    private bool showLevel;
    private Rect rcLevel;

    private GUIStyle back;
    private Rect rcBack;
    /// <summary>
    /// Stored running total after this round's coins are added.
    /// </summary>
    private int score;

    int _hideAdd;

    private string InterstitialUnitId = "YOUR_INTERSTITIAL_UNIT_ID";

    private string BannersUnitId = "YOUR_BANNER_UNIT_ID";

    /// <summary>
    /// One result row. An icon slides down to EPosIcon and a second texture slides left to
    /// EPosChen, each over two seconds. After both arrive, the number counts up from 0 to the
    /// target, and then finish becomes true and stays true.
    /// </summary>
    private class ScoreAnimation
    {





        private Texture2D Icon;
        private Texture2D Chen;


        private Rect rcIcon;
        private Rect rcChen;
        private bool isIcon;
        private bool isChen;
        private Vector2 EPosIcon;
        private Vector2 EPosChen;
        private float speedIcon;
        private float speedChen;

        private float score;
        private float startScore;
        private Rect rcScore;
        private bool finish;

        public ScoreAnimation(Texture2D icon, Texture2D chen, int tempScore, Rect rcscore, Rect rcicon, Rect rcchen, Vector2 eposIcon, Vector2 eposChen)
        {
            this.Icon = icon;
            Chen = chen;
            score = tempScore;
            startScore = 0;
            rcScore = rcscore;
            this.rcIcon = rcicon;
            this.rcChen = rcchen;
            EPosChen = eposChen;
            EPosIcon = eposIcon;
            // Speed is half the distance, so each slide lasts two seconds. For the coin row at
            // 1000x2000, the icon moves from y 0 to 300 at 150 px/s, and the chen moves from x
            // 1000 to 300 at -350 px/s.
            speedIcon = EPosIcon.y - rcIcon.y;
            speedIcon /= 2;
            speedChen = EPosChen.x - rcChen.x;
            speedChen /= 2;

            isIcon = true;
            isChen = true;
            finish = false;
        }

        public void DrawGui()
        {
            GUI.DrawTexture(rcIcon, Icon);
            GUI.DrawTexture(rcChen, Chen);
            // Moved only on repaint, so the slide advances once per frame.
            if (isIcon && Event.current.type == EventType.Repaint)
            {
                rcIcon.y += speedIcon * Time.deltaTime;
                // The end tests assume the icon moves down and the chen moves left, as every row
                // built in Start does; any overshoot is snapped to the end point.
                if (rcIcon.y > EPosIcon.y)
                {
                    rcIcon.y = EPosIcon.y;
                    isIcon = false;
                }
            }
            if (isChen && Event.current.type == EventType.Repaint)
            {
                rcChen.x += speedChen * Time.deltaTime;
                if (rcChen.x < EPosChen.x)
                {
                    rcChen.x = EPosChen.x;
                    isChen = false;
                }
            }
            // The count advances one step on every OnGUI call, not only on repaint. Because
            // startScore is clamped to score, a target of 0 or less finishes on the first step.
            if (!isIcon && !isChen)
            {
                startScore++;
                if (startScore >= score)
                {
                    startScore = score;
                    finish = true;
                }
                // The number appears only after both slides end.
                GUI.Label(rcScore, startScore.ToString());
            }


        }

        public bool getFinish()
        {
            return finish;
        }
    }

    /// <summary>
    /// Reads _hideAdd here, because Awake runs before Start, which checks it.
    /// </summary>
    void Awake()
    {
        CheckHideAdd();

        // Prepare AndroidAdMob API
        if (SA_Singleton<AndroidAdMobController>.instance.IsInited)
        {
            if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(InterstitialUnitId))
            {
                SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(InterstitialUnitId);
            }

        }
        else
        {
            SA_Singleton<AndroidAdMobController>.instance.Init(InterstitialUnitId);
        }


        // Prepare AndroidAdMob API 


        if (SA_Singleton<AndroidAdMobController>.instance.IsInited)
        {
            if (!SA_Singleton<AndroidAdMobController>.instance.BannersUunitId.Equals(BannersUnitId))
            {
                SA_Singleton<AndroidAdMobController>.instance.SetBannersUnitID(BannersUnitId);
            }
        }
        else
        {
            // Runs only if the Init above has not set IsInited.
            SA_Singleton<AndroidAdMobController>.instance.Init(BannersUnitId);
        }
    }
    public void ShowBanner()
    {
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
    }
    public string sceneBannerId
    {
        get
        {

            return Application.loadedLevelName + "_" + gameObject.name;
        }
    }

    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;
    static Dictionary<string, GoogleMobileAdBanner> _registeredBanners = null;
    public void ShowBannerSmall()
    {

        GoogleMobileAdBanner banner;

        if (registeredBanners.ContainsKey(sceneBannerId))
        {
            banner = registeredBanners[sceneBannerId];

        }
        else {
            banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(anchor, size);
            registeredBanners.Add(sceneBannerId, banner);
        }


        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }


    }

    public void HideBannerSmall()
    {

        if (registeredBanners.ContainsKey(sceneBannerId))
        {
            GoogleMobileAdBanner banner = registeredBanners[sceneBannerId];

            if (banner.IsLoaded)
            {
                if (banner.IsOnScreen)
                {
                    banner.Hide();
                }
            }
            else {
                banner.ShowOnLoad = false;
            }

        }

    }

    public static Dictionary<string, GoogleMobileAdBanner> registeredBanners
    {
        get
        {
            if (_registeredBanners == null)
            {
                _registeredBanners = new Dictionary<string, GoogleMobileAdBanner>();
            }

            return _registeredBanners;
        }
    }

    void CheckHideAdd()
    {
        _hideAdd = PlayerPrefs.GetInt("CheckHideAdd");
        print("HideAdd = " + _hideAdd);
    }
    void Start()
    {
        // A value of 0, the default for a missing key, shows both the interstitial and the small
        // banner.
        if (_hideAdd == 0)
        {
            ShowBanner();
            ShowBannerSmall();
        }
        
        print("Chet");
        width = Screen.width;
        height = Screen.height;
        // Sets the skin's label size; OnGUI assigns this skin, so the row numbers use it.
        skin.label.fontSize = (int)(width * 0.1f);
        rcbg = new Rect(0, 0, width, height);


        // Each time this scene starts, this round's coins are added to the saved total: 120 stored
        // plus 15 coins saves and submits 135.
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score", 0) + Score.coinNum);
        score = PlayerPrefs.GetInt("Score", 0);
        print("Score " + score);
        SA_Singleton<GooglePlayManager>.instance.submitScoreById(LEADERBOARD_ID, score);
        // Arguments per row: texture, chen texture, target value, number rect, icon start rect (y
        // 0), chen start rect (x at screen width), then the icon and chen end points.
        coinAnim = new ScoreAnimation(coin, chen, Score.coinNum, new Rect(width * 0.37f, height * 0.15f, width * 0.3f, width * 0.1f), new Rect(width * 0.17f, 0, width * 0.1f, width * 0.1f),
                                        new Rect(width, height * 0.17f, width * 0.05f, width * 0.05f), new Vector2(width * 0.17f, height * 0.15f), new Vector2(width * 0.3f, height * 0.15f));
        normalLetterAnim = new ScoreAnimation(normal, chen, Score.finishNormalNum, new Rect(width * 0.37f, height * 0.3f, width * 0.2f, width * 0.1f), new Rect(width * 0.12f, 0, width * 0.15f, width * 0.1f),
                                        new Rect(width, height * 0.32f, width * 0.05f, width * 0.05f), new Vector2(width * 0.12f, height * 0.3f), new Vector2(width * 0.3f, height * 0.3f));
        // The unfinished normal count is the total minus the finished ones.
        failNormalLetterAnim = new ScoreAnimation(failNormal, chen, Score.normalNum - Score.finishNormalNum, new Rect(width * 0.75f, height * 0.3f, width * 0.2f, width * 0.1f), new Rect(width * 0.5f, 0, width * 0.15f, width * 0.1f),
                                        new Rect(width, height * 0.32f, width * 0.05f, width * 0.05f), new Vector2(width * 0.5f, height * 0.3f), new Vector2(width * 0.68f, height * 0.3f));
        urgentLetterAnim = new ScoreAnimation(urgent, chen, Score.finishUrgentNum, new Rect(width * 0.37f, height * 0.45f, width * 0.2f, width * 0.1f), new Rect(width * 0.12f, 0, width * 0.15f, width * 0.1f),
                                        new Rect(width, height * 0.47f, width * 0.05f, width * 0.05f), new Vector2(width * 0.12f, height * 0.45f), new Vector2(width * 0.3f, height * 0.45f));
        FailUrgentLetterAnim = new ScoreAnimation(failUrgent, chen, Score.urgentNum - Score.finishUrgentNum, new Rect(width * 0.75f, height * 0.45f, width * 0.2f, width * 0.1f), new Rect(width * 0.5f, 0, width * 0.15f, width * 0.1f),
                                        new Rect(width, height * 0.47f, width * 0.05f, width * 0.05f), new Vector2(width * 0.5f, height * 0.45f), new Vector2(width * 0.68f, height * 0.45f));

        // The time is truncated toward zero by the int cast: 12.7 gives 12.
        TimeBlankAnim = new ScoreAnimation(timeCount, chen, (int)Score.timeCount, new Rect(width * 0.6f, height * 0.6f, width * 0.4f, width * 0.1f), new Rect(width * 0.15f, 0, width * 0.32f, width * 0.08f),
                                       new Rect(width, height * 0.62f, width * 0.05f, width * 0.05f), new Vector2(width * 0.15f, height * 0.61f), new Vector2(width * 0.51f, height * 0.62f));


        showLevel = false;
        rcLevel = new Rect(width*0.55f, height*0.7f, width*0.3f, width*0.3f);


        rcBack = new Rect(width*0.1f, height*0.8f, width*0.15f, width*0.15f);
        back = skin.GetStyle("QuitButton");
        

    }



    void OnGUI()
    {
        GUI.skin = skin; 
        GUI.DrawTexture(rcbg, Background);

        coinAnim.DrawGui();
        normalLetterAnim.DrawGui();
        failNormalLetterAnim.DrawGui();
        urgentLetterAnim.DrawGui();
        FailUrgentLetterAnim.DrawGui();
        TimeBlankAnim.DrawGui();

        // showLevel becomes true only once, so the sound plays just the first time all rows are
        // done.
        if(!showLevel && coinAnim.getFinish() && normalLetterAnim.getFinish() && failNormalLetterAnim.getFinish() && urgentLetterAnim.getFinish()
            && FailUrgentLetterAnim.getFinish() && TimeBlankAnim.getFinish())
        {
            showLevel = true;
            scoreSound.Play();

        }

        if(showLevel)
        {
            // Level 1 draws level[0], so Score.level must lie between 1 and level.Length.
            GUI.DrawTexture(rcLevel, level[Score.level - 1]);
        }

        // The label is empty; the QuitButton style supplies the button's look.
        if (GUI.Button(rcBack, string.Empty, back))
        {
            Application.LoadLevelAsync("SelectBarrier");
            HideBannerSmall();
        }

    }

    
    void Update()
    {
        // Escape returns to SelectBarrier, like the back button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevelAsync("SelectBarrier");
            HideBannerSmall();
        }
    }
}
