/*
 * Runs the race scene on top of Scene. Its state goes HOME → PREPARE → RUN → END, driven by
 * messages sent to this object: msgPlay starts a run, msgDead ends it and msgGameOver shows the
 * end screen. Score, coins, pause and game-over flags live in GD statics, which the screen
 * components also read. During RUN the score rises by one every unpaused frame. OnGUI writes score
 * and coins into GUIText objects and offers the pause button.
 */
using UnityEngine;

[System.Serializable]
public class ScnRace : Scene {
	[System.Serializable]
	public enum LvlState
	{
		HOME,
		PREPARE,
		RUN,
		END,
	}
	
	[System.Serializable]
	public enum EndType 
	{
		Success,
		YouLost,
		TimeEnd,
	}
	
	public Texture2D		BackGround;
	public Texture2D		Coin;

	public Texture2D btnPause;
	public Texture2D btnPauseD;
	
	
	private float			m_fStateChangedTm;
	private LvlState		m_state;
	private GameObject		m_player;
	private AudioSource		m_bgm;
	private float			m_bgmVolume;
	private GameObject		m_sndTimeWarning;
	
	private float	m_btnFoodTm = 2;
	private float	m_btnChilliTm = 2;
	
	private int		m_talkIdx;
	private bool	m_talkStarted;
	
	public virtual void Awake () {
		useGUILayout = false;
	}
	
	public override void Start () {
		base.Start();
		
		GD.nCurrMarks = 0;
		m_state = LvlState.HOME;
		GD.bPause = false;
		
		m_bgm = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		m_bgm.ignoreListenerVolume = true;
		m_bgmVolume = m_bgm.volume;
		
		m_player = GameObject.FindWithTag("Player");
		// SendMessage reaches every component on this object, such as ScreenHome, which enables
		// itself.
		SendMessage("msgShowHomeScreen");
	}
	
	public virtual void OnApplicationPause ( bool _active ) {
		// Coming back keeps the game paused while the pause screen is up.
		GD.bPause = _active || GetComponent<ScreenPause>().enabled;
	}
	
	public override void Update () {
		base.Update();
		
		// Pausing freezes states, score and music fade; base.Update above still pumps the message
		// queue.
		if(GD.bPause)return;
		
		switch(m_state) {
		case LvlState.HOME: return;
		// PREPARE lasts a single unpaused frame before the player is told to start running.
		case LvlState.PREPARE:
			ChangeState(LvlState.RUN);
			m_player.SendMessage("msgStartRun");
			break;
		case LvlState.RUN :
			// The score is counted per frame, so it depends on frame rate. For example, one second
			// at 60 fps adds 60.
			GD.nCurrMarks++;
			break;
		case LvlState.END :
			// Fades the music toward 0 after death. msgPlay puts the volume back.
			m_bgm.volume = Mathf.Lerp(m_bgm.volume, 0, Time.deltaTime);
			break;
		}
	}
	
	public virtual void OnGUI () {
		UIUtil.UpdateScreenSize();
		// The pause button is shown only while running and unpaused. A click opens the pause
		// screen and then pauses.
		if( m_state == LvlState.RUN && ! GD.bPause && 
			UIUtil.Button(new Rect(430.0f,0,50,50),GUIAlign.Top, GUIAlign.Center, btnPause, btnPauseD) )
		{
			SendMessage("msgShowPauseScreen");
			Pause(true);
		}
		
		GameObject ScoreO = GameObject.Find("gui_Score");
		ScoreO.GetComponent<GUIText>().text = GD.nCurrMarks.ToString();
		UIUtil.DrawTexture(new Rect(230.0f,0,40,40),GUIAlign.Top, GUIAlign.Center, Coin );
				
		GameObject CoinO = GameObject.Find("gui_Coin");
		CoinO.GetComponent<GUIText>().text = GD.nCoin.ToString();
		
		ScoreO.GetComponent<GUIText>().fontSize = 45;
		CoinO.GetComponent<GUIText>().fontSize = 45;
	}
	
	
	virtual public void Pause ( bool pause ) {
		// Unpausing restarts the music only when the music setting is on.
		if(pause || !GameSetting.bMusicOn)m_bgm.Pause();
		else m_bgm.Play();

		GD.bPause = pause;
	}
	
	virtual public void ChangeState ( LvlState _state ) {
		m_state = _state;
		m_fStateChangedTm = Time.time;
	}
	
	virtual public void msgPlay() {	
		// This re-enables the component that msgGameOver disabled, then resets counters and music
		// volume. It re-inits the player and every component here with msgInit, such as
		// AutoMakeMap, before entering PREPARE.
		this.enabled = true;
		GD.bGameOver = false;
		GD.nCurrMarks = 0;
		GD.nCoin = 0;
		m_bgm.volume = m_bgmVolume;
		m_player.SendMessage("msgInit");
		SendMessage("msgInit");
		ChangeState(LvlState.PREPARE);
	}
	
	
	virtual public void msgResume() {
		Pause(false);
	}
	
	virtual public void msgDead() {
		// The state is set directly, without ChangeState, so m_fStateChangedTm keeps its earlier
		// time.
		m_state = LvlState.END;
	}
	
	virtual public void msgGameOver() {
		// Disabling this component stops Update and OnGUI, so the score and music fade stop until
		// msgPlay.
		this.enabled = false;

		GD.bGameOver = true;
		SendMessage("msgShowGameOverScreen");
		Util.PlaySound("sfxEnd", false);
	}
	
	virtual public void msgReset() {
		GD.bGameOver = false;
		m_player.SendMessage("msgReset");
	}
}
