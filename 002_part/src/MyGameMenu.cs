/*
 * Main menu drawn with immediate-mode GUI: Play, Set, Quit, More and Leaderboard buttons over a
 * faded background, plus a one-off internet check. Start decides whether the device counts as
 * connected and, if so, starts a ping; Update then polls that ping each frame until it finishes or
 * times out, and on success connects to Google Play services. OnGUI only latches the Play, Set and
 * Quit flags; Play loads its scene from OnGUI, while Set and Quit are acted on in Update. Volume
 * is restored from the same "volume" PlayerPrefs key the settings screen writes.
 */
using UnityEngine;
using System.Collections;




public class MyGameMenu : MonoBehaviour {

    #region public and private variables

    public GUIStyle myStyle;//皮肤style
    /// <summary>
    /// Latched when their button is clicked; Play is handled in OnGUI, Set and Quit in Update.
    /// </summary>
    public bool bPlay,bSet,bQuit,bMore;//四个按钮状态
    public Texture2D background;//背景图片
    //按钮贴图
    public Texture2D tPlay;
    public Texture2D	tPlayActive;
    public Texture2D tSet;
    public Texture2D tQuit;
    public Texture2D tMore;
	public Texture2D tLeaderboard;

    //按钮位置矩形
    Rect rectPlay, rectSet, rectMore, rectQuit , rectLeaderboard;

    #endregion

	/// <summary>
	/// Passed unchanged to showLeaderBoardById when the Leaderboard button is clicked.
	/// </summary>
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    #region PingScript
    /// <summary>
    /// Checking Connecton
    /// </summary>
    /// 

    private const bool allowCarrierDataNetwork = false;
    private const string pingAddress = "8.8.8.8";
    /// <summary>
    /// Seconds Update waits for the ping before treating the network as unavailable.
    /// </summary>
    private const float waitingTime = 2.0f;

    //Private Variables
    Ping ping;
    private float pingStartTime;

    /// <summary>
    /// When true, InternetIsNotAvailable logs nothing.
    /// </summary>
    public bool _checkinternet;


    #endregion


    /// <summary>
    /// Carrier data counts as connected only when allowCarrierDataNetwork is true, and it is false,
    /// so only local-network reachability goes on to a ping; otherwise the unavailable path runs at
    /// once.
    /// </summary>
    void CheckNetwork(){
        bool hasConnection;

        switch(Application.internetReachability){
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                hasConnection = true;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                hasConnection = allowCarrierDataNetwork;
                break;
            default :
                hasConnection = false;
                break;
        }

        if(!hasConnection){
            InternetIsNotAvailable();
            return;
        }

        // Start time is kept so Update can measure the timeout.
        ping = new Ping (pingAddress);
        pingStartTime = Time.time;
      

    }


    void InternetIsNotAvailable(){
        
        if (!_checkinternet) {
            Debug.Log ("No Internet :(");
        }
    }

    void InternetAvailable(){
        Debug.Log("Internet is available! ;)");
      	// Asks the GooglePlayConnection singleton to connect once the ping has succeeded.
      	SA_Singleton<GooglePlayConnection>.instance.connect();
    }

    void Start ()
    {
        CheckNetwork();

		// Layout is derived from the screen width and height, with fixed 60 and 110 pixel offsets
		// for Play and Leaderboard.
		rectPlay = new Rect(Screen.width / 5 * 3 - Screen.width / 5 , Screen.height / 2 + 60, Screen.width / 4, Screen.width / 4);
		rectSet = new Rect(Screen.width / 6 * 2 - Screen.width / 5, Screen.height - Screen.width /5, Screen.width / 5, Screen.width / 5);
		rectQuit = new Rect(Screen.width / 6 * 4, Screen.height - Screen.width /5, Screen.width / 5, Screen.width / 5);
		rectMore = new Rect(Screen.width / 5 * 3 - Screen.width / 5, Screen.height - Screen.width / 5, Screen.width / 5, Screen.width / 5);
		rectLeaderboard = new Rect(Screen.width / 5 * 3 - Screen.width / 5, Screen.height - Screen.width / 5 - 110 , Screen.width / 5, Screen.width / 5);


        AudioListener.volume = PlayerPrefs.GetFloat("volume", 0.5f);

        // The menu's own sound source follows the restored global volume.
        GetComponent<AudioSource>().volume = AudioListener.volume;

    }



    void OnGUI()
    {


        //显示背景
        GUI.DrawTexture(
            new Rect(0, 0, Screen.width, Screen.height), background, ScaleMode.StretchToFill, true, 0.55f);


        //点击Play按钮－－－－－－－－－－－－－－－－－－－－－－－－
        if (GUI.Button(rectPlay, tPlay, myStyle) && !bPlay)
        {
            bPlay = !bPlay;
        }
        // While bPlay stays set, every OnGUI pass draws the pressed image, plays the sound and
        // requests the "SelectBarrier" scene.
        if (bPlay)
        {

            //显示Play按钮被按下的图片
            GUI.Button(rectPlay, tPlayActive, myStyle);
            //播放音效
            GetComponent<AudioSource>().Play();
            //跳转场景
            Application.LoadLevel("SelectBarrier");

        }

        //点击Set按钮－－－－－－－－－－－－－－－－－－－－－－－－
        if (GUI.Button(rectSet, tSet, myStyle) && !bSet)
        {
            bSet = !bSet;
            //播放音效
            GetComponent<AudioSource>().Play();

        }

        //点击Quit按钮－－－－－－－－－－－－－－－－－－－－－－－－
        if (GUI.Button(rectQuit, tQuit, myStyle) && !bQuit)
        {
            bQuit = !bQuit;
        }

        //点击More按钮－－－－－－－－－－－－－－－－－－－－－－－－
        if (GUI.Button(rectMore, tMore, myStyle))
        {
            // Opens the developer's store page in the browser.
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games");
        }

        //点击Leaderboard Button----------------------------------;
        if( GUI.Button(rectLeaderboard, tLeaderboard, myStyle) )
        {

            SA_Singleton<GooglePlayManager>.instance.showLeaderBoardById(LEADERBOARD_ID);

        }
    }

    void Update()
    {

        // The ping stays non-null until a result is reached. Example: started at 10.0 s, at 11.5 s
        // it is still waiting, and at 12.1 s with no answer it reports unavailable and is dropped.
        if (ping != null)
        {
            bool stopCheck = true;
            

            if (ping.isDone)
            {
                InternetAvailable();
            }
            else if (Time.time - pingStartTime < waitingTime)
            {
                stopCheck = false;
            }
            else
            {
                InternetIsNotAvailable();

            }
            if (stopCheck)
            {
                // Clearing the ping ends the check, so the result callbacks run only once.
                ping = null;
            }  
        }

		if( (Input.GetKeyDown(KeyCode.Escape)) ){
        	StartCoroutine(GameQuit());
        }

        //点击Set按钮后跳转设置界面
        if (bSet)
        {
            // Reset before loading so the load is requested a single time.
            bSet = false;
            Application.LoadLevelAsync("MenuSet");
        }
        //点击Quit按钮后退出游戏
        if (bQuit)
        {
            StartCoroutine(GameQuit());
        }
    }
    #region google
    //google play service
    private static bool IsAuthenticated = false;

    /// <summary>
    /// Quits right away; the coroutine form lets both Escape and the Quit button start it the same
    /// way.
    /// </summary>
    IEnumerator GameQuit()
    {

        Application.Quit();
        yield return 0;
    }

    #endregion
}
