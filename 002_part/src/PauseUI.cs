/*
 * Pause menu with ads. Pressing Escape sets MapGuide.gameStatus to PAUSE and shows three image
 * buttons that resume, load the ChosePlayer scene or load the GUI scene; each of them hides the
 * small banner. Unless the stored CheckHideAdd preference is nonzero, Escape also shows a bottom
 * banner and an interstitial. Awake points the shared AdMob controller at the unit IDs. Banners
 * are cached in a static dictionary keyed by scene and object name, so each pair reuses one
 * banner.
 */
using System.Collections.Generic;
using UnityEngine;
public class PauseUI : MonoBehaviour
{   
    
  
   public Texture2D start;
   public Texture2D exit;
    private GUIStyle pauseStyle;
    private Rect rcStart;
    private Rect rcExit;
    private Rect rcThoat;
    private float width;
    private float height;
    private bool isShow;
    public Texture thoat;
    /// <summary>
    /// Copy of the CheckHideAdd preference; 0, which is also the value when the key is missing,
    /// means ads are shown.
    /// </summary>
    int _hideAdd;

    private string InterstitialUnitId = "YOUR_INTERSTITIAL_UNIT_ID";

    private string BannersUnitId = "YOUR_BANNER_UNIT_ID";

    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;

    void Awake()
    {

        CheckHideAdd();

        // Prepare AndroidAdMob API
        if (SA_Singleton<AndroidAdMobController>.instance.IsInited)
        {
            if (!SA_Singleton<AndroidAdMobController>.instance.InterstisialUnitId.Equals(InterstitialUnitId))
            {
                // Re-sets the interstitial ID only when the initialised controller holds a
                // different one.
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
            // Reached only if IsInited is still false after the block above, that is, if the
            // earlier Init call has not set it.
            SA_Singleton<AndroidAdMobController>.instance.Init(BannersUnitId);
        }
    }

    public void ShowBanner()
    {
        // Shows an interstitial through AdMediator rather than the small banner.
        AdMediator.showInterstitial();
    }
    public string sceneBannerId
    {
        get
        {

            // Example: level Main and object Pause give Main_Pause; two objects with the same name
            // in one scene share a banner.
            return Application.loadedLevelName + "_" + gameObject.name;
        }
    }

    static Dictionary<string, GoogleMobileAdBanner> _registeredBanners = null;
   
    
    public void ShowBannerSmall()
    {

        GoogleMobileAdBanner banner;

        // The first call for an ID creates and registers a banner; later calls reuse it.
        if (registeredBanners.ContainsKey(sceneBannerId))
        {
            banner = registeredBanners[sceneBannerId];

        }
        else {
            banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(anchor, size);
            registeredBanners.Add(sceneBannerId, banner);
        }


        // Only a loaded banner that is not on screen is shown; a banner still loading is left
        // alone.
        if (banner.IsLoaded && !banner.IsOnScreen)
        {
            banner.Show();
        }


    }

    public void HideBannerSmall()
    {

        // Does nothing when no banner was created for this scene and object.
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
                // A banner that has not loaded cannot be hidden yet, so its ShowOnLoad flag is
                // cleared instead.
                banner.ShowOnLoad = false;
            }

        }

    }

    public static Dictionary<string, GoogleMobileAdBanner> registeredBanners
    {
        get
        {
            // Created on first use; being static, the cache outlives scene loads and is shared by
            // all PauseUI instances.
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
        isShow = false;
        width = Screen.width;
        height = Screen.height;
        // Three squares each 20% of screen width: start at 20% and exit at 60% across at half
        // height, and the third between them at 40% across and 60% down.
        rcStart = new Rect(width * 0.2f, height * 0.5f, width * 0.2f, width*0.2f);
        rcExit = new Rect(width * 0.6f, height * 0.5f, width * 0.2f, width * 0.2f);
        rcThoat = new Rect(width * 0.4f, height * 0.6f, width * 0.2f, width * 0.2f);
        // A GUIStyle with no background, so each button draws only its texture.
        pauseStyle = new GUIStyle();
    }

    void OnGUI()
    {
       
        if (isShow)
        {
             
            if (GUI.Button(rcStart, start, pauseStyle))
            {
                // Resume restores RUN and closes the menu.
                MapGuide.gameStatus = GameStatus.RUN;
                isShow = false;
                
                HideBannerSmall();
            }


            if (GUI.Button(rcExit, exit, pauseStyle))
            {
                MapGuide.gameStatus = GameStatus.EXIT;
                Application.LoadLevelAsync("ChosePlayer");
                HideBannerSmall();
            }

            if (GUI.Button(rcThoat, thoat, pauseStyle))
            {
                Application.LoadLevelAsync("GUI");
                HideBannerSmall();
            }
        }
   }
    
    void Update()
    {
        

        
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Ads appear only when the preference is 0; the menu opens either way.
            if (_hideAdd == 0)
            {
                ShowBannerSmall();
                print("ShowBanner");
                AdMediator.showInterstitial();
            }

            isShow = true;
            MapGuide.gameStatus = GameStatus.PAUSE;

        }
        
    }

    
}
