/*
 * Level-select screen with seven weekday buttons in two columns, each showing a score image chosen
 * by its stored Barri{i}score value. Choosing a level stores its index as nowBarri and loads the
 * game scene. The seventh button, SUN, is allowed only when checkFinishLevel finds all six other
 * scores between 1 and 4; otherwise a tip shows for three seconds. The quit button and Escape load
 * ChosePlayer. Ad setup and the banner cache work as in the pause menu, and ads are shown on start
 * unless the CheckHideAdd preference is nonzero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectBarriUI : MonoBehaviour
{
    public GUISkin skin;
    private GUIStyle style;
    GUIStyle debugstyle;
    public Texture2D background;
    private Rect rcBg;

    private Rect[] rc;
    private Rect[] rcScore;
    public Texture2D[] score;
    private int[] scoreIndex;
    
    private float width, height;
    private float btnW;
    /// <summary>
    /// Button labels; index i also names the Barri{i}score key and the nowBarri value.
    /// </summary>
    private string[] date = new string[] { " MON", " TUE", " WED ", " THU ", " FRI ", " SAT ", " SUN" };
    private float btnH;
    private float blank;
    
    /// <summary>
    /// Cleared once a level is chosen, so clicks in the frames before the scene loads start no
    /// second load.
    /// </summary>
    private bool flag;

    public Texture2D selcetTip;
    private Rect rcSelectTip;
    private bool showSelectTip;
    /// <summary>
    /// Seconds the tip has been shown, counted on repaint only.
    /// </summary>
    private float timeSelectTip;

    private Rect rcQuit;
    private GUIStyle quitStyle;

    private Rect rcDebug;

    int _hideAdd;

    private string InterstitialUnitId = "YOUR_INTERSTITIAL_UNIT_ID";

    private string BannersUnitId = "YOUR_BANNER_UNIT_ID";


    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;

    static Dictionary<string, GoogleMobileAdBanner> _registeredBanners = null;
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
        // Starts an interstitial directly on the controller.
        SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
    }
    public string sceneBannerId
    {
        get
        {

            return Application.loadedLevelName + "_" + gameObject.name;
        }
    }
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


        // Only a loaded banner that is not on screen is shown.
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
                // A banner still loading has its ShowOnLoad flag cleared instead of being hidden.
                banner.ShowOnLoad = false;
            }

        }

    }

    public static Dictionary<string, GoogleMobileAdBanner> registeredBanners
    {
        get
        {
            // Static and created lazily; this cache is separate from the pause menu's.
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
            print("ShowBanner");
        }
        width = Screen.width;
        height=Screen.height;
        style = skin.GetStyle("SelectBarri");
        // Font sizes scale with screen width; for example, 7% of 1000 px is 70.
        style.fontSize =(int)(width*0.07f);
        debugstyle = skin.GetStyle("Debug");
        debugstyle.fontSize = (int) (width * 0.05f);
        
        // Buttons are 40% of the width wide and half as tall, with a 5% gap: at 1000 px wide, 400
        // by 200 with 50 px gaps.
        btnW = width * 0.4f;
        btnH=btnW*0.5f;
        blank = width * 0.05f;
        rc = new Rect[7];
        rcScore = new Rect[7];
        rc[0] = new Rect(width*0.1f,height*0.1f,btnW,btnH);
        scoreIndex = new int[7];
        // The score image sits three font sizes to the right of the button's left edge, as a
        // square 16% of the width; with font size 70 that is 210 px in.
        rcScore[0] = new Rect(rc[0].x+style.fontSize*3,rc[0].y+rc[0].height*0.1f,width*0.16f,width*0.16f);
        // Missing scores read as 0. Each stored value indexes score, so score needs an entry for
        // every value that can be saved.
        scoreIndex[0] = PlayerPrefs.GetInt("Barri"+0+"score",0);
        for (int i = 1; i < 7; i++)
        {
            // Even i goes in the left column, i/2 rows below the first; odd i sits to the right of
            // i-1. The rows are therefore 0-1, 2-3, 4-5 and 6 alone. At 1000 px wide, button 1 is
            // at x 550 and button 6 is 750 px below button 0.
            if (i%2 == 0)
            {
                rc[i] = rc[0];
                rc[i].y += (btnH+blank)*(i/2);

            }
            else
            {
                rc[i] = new Rect(rc[i-1]);
                rc[i].x += btnW + blank; 
            }
            rcScore[i] = new Rect(rc[i].x + style.fontSize*3 ,rc[i].y+rc[i].height*0.1f, width*0.16f, width*0.16f);
            scoreIndex[i] = PlayerPrefs.GetInt("Barri"+i+"score",0);
        }

        flag = true;
        

        rcQuit = new Rect(width*0.75f,height*0.8f,width*0.2f,width*0.2f);
        quitStyle = skin.GetStyle("QuitButton");

        rcBg = new Rect(0, 0, width, height); 
        rcSelectTip = new Rect(width * 0.0f, height * 0.2f, width *1.0f, width * 0.5f);
        showSelectTip = false;
        timeSelectTip = 0.0f;
        rcDebug=new Rect(width * 0.05f, height * 0.8f, width * 0.7f, height * 0.1f);
    }



    void OnGUI()
    {
        GUI.DrawTexture(rcBg,background);
        for (int i = 0; i < 7; i++)
        {
            // GUI.Button is evaluated first, so buttons still draw while flag is false, but no
            // action follows.
            if (GUI.Button(rc[i], date[i], style) && flag)
            {
                GetComponent<AudioSource>().Play();
                if (i==6)
                {
                    if (checkFinishLevel())
                    {
                        HideBannerSmall();
                        PlayerPrefs.SetInt("nowBarri", i);
                        flag = false;
                        Application.LoadLevelAsync("game");
                    }
                    else
                    {
                        showSelectTip = true;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("nowBarri", i);
                    flag = false;
                    Application.LoadLevelAsync("game");
                    HideBannerSmall();
                }
            }
            // Drawn after each button so the score image overlays it.
            GUI.DrawTexture(rcScore[i],score[scoreIndex[i]]);
        }
        
        if (GUI.Button(rcQuit, "  ", quitStyle))
        {
            GetComponent<AudioSource>().Play();
            Application.LoadLevelAsync("ChosePlayer");
            HideBannerSmall();
        }

        // Timed only on repaint so the three seconds count once per frame.
        if(showSelectTip && Event.current.type == EventType.Repaint)
        {
            GUI.DrawTexture(rcSelectTip,selcetTip);
            timeSelectTip+=Time.deltaTime;
            if(timeSelectTip>3.0f)
            {
                timeSelectTip=0.0f;
                showSelectTip=false;
            }
        }

        

    }

    /// <summary>
    /// True only if Barri0score to Barri5score all lie in 1..4. A missing key defaults to 7, so an
    /// unplayed level fails, and so does a stored 0. Example: scores 3,4,1,2,2,4 pass; 3,0,4,1,2,2
    /// fail.
    /// </summary>
    private bool checkFinishLevel()
    {
        int  scoreBarri;
        for (int i = 0; i < 6; i++)
        {
            scoreBarri = PlayerPrefs.GetInt("Barri" + i + "score", 7);
            if(scoreBarri <= 0 || scoreBarri > 4)
            {
                return false;
            }
        }
        return true;
    }
    
    void Update()
    {
        // Escape leaves for ChosePlayer, like the quit button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevelAsync("ChosePlayer");
            HideBannerSmall();
        }
    }
}
