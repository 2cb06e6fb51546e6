/*
 * Home menu. OnGUI draws the background and then one sub-screen chosen by m_screenState: the
 * station menu, options, stats or the full-version page. Menu buttons move between sub-screens,
 * and each sub-screen's main button returns to the station. Play sends msgPlay to this object and
 * disables the menu, and msgShowHomeScreen enables it again. The FullVer flag picks between two
 * station layouts: four buttons, or five buttons that add a link to the full-version page.
 */
using UnityEngine;

[System.Serializable]
public class ScreenHome : MonoBehaviour {
	public Texture2D	background;
	public Texture2D	playButtonNormal;
	public Texture2D	playButtonDown;
	public Texture2D	optionButtonNormal;
	public Texture2D	optionButtonDown;
	public Texture2D	scoreButtonNormal;
	public Texture2D	scoreButtonDown;
	public Texture2D	MoreButtonNormal;
	public Texture2D	MoreButtonDown;
	public Texture2D	FullButtonNormal;
	public Texture2D	FullButtonDown;
	public Texture2D	mainBTNormal;
	public Texture2D	mainBTDown;
	public Texture2D	goBTNormal;
	public Texture2D	goBTDown;
	
	public GUIStyle		gstyle;
	/// <summary>
	/// The state survives while the menu is disabled. Play is reachable only from STATION, so the
	/// menu reopens on the station.
	/// </summary>
	private ScreenState m_screenState = ScreenState.STATION;
	
	private AudioSource	m_bgm;
	
	public bool			FullVer = false;
	
	public virtual void Start () {
		m_bgm = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		// Music ignores AudioListener.volume, so the sound toggle does not silence it; music has
		// its own toggle.
		m_bgm.ignoreListenerVolume = true;
	}
	
	public virtual void Update () {
	}
	
	public virtual void OnGUI () {
		UIUtil.DrawBGTexture(background);
		
		// Any other state draws only the background.
		switch ( m_screenState ){
		case ScreenState.STATION: 
			OnScreenStationGUI();
			break;
			
		case ScreenState.OPTIONS:
			OnScreenOptionsGUI();
			break;
		
		case ScreenState.STATS:
			OnScreenStatsGUI();
			break;
			
		case ScreenState.FULLVER:
			OnScreenFullVerGUI();
			break;
		default:break;
		}	
	}
	
	public virtual void OnScreenStationGUI () {
		if(FullVer){
			if ( UIUtil.Button(new Rect(150, 180, 200, 70), GUIAlign.Top, GUIAlign.Center, playButtonNormal, playButtonDown) ) {
				Util.PlaySound("sfxBtnDown", false);
				SendMessage("msgPlay");
				// Disabling after msgPlay hides the menu while the race runs.
				enabled = false;
			}
			
			if ( UIUtil.Button(new Rect(150, 300, 200, 70), GUIAlign.Bottom, GUIAlign.Center, optionButtonNormal, optionButtonDown) ) {		
				Util.PlaySound("sfxBtnDown", false);
				m_screenState = ScreenState.OPTIONS;
			}
			
			if ( UIUtil.Button(new Rect(150, 420, 200, 70), GUIAlign.Bottom, GUIAlign.Center, scoreButtonNormal, scoreButtonDown) ) {
				Util.PlaySound("sfxBtnDown", false);
				m_screenState = ScreenState.STATS;
			}
			
			if ( UIUtil.Button(new Rect(150, 540, 200, 70), GUIAlign.Bottom, GUIAlign.Center, MoreButtonNormal, MoreButtonDown) ) {		
				Util.PlaySound("sfxBtnDown", false);
				Application.OpenURL("http://moreapps.example");
			}
		
		
		}else{
			// Without FullVer the buttons are packed 90 apart (180 to 540) to fit the extra
			// full-version button.
			if ( UIUtil.Button(new Rect(150, 180, 200, 70), GUIAlign.Top, GUIAlign.Center, playButtonNormal, playButtonDown) ) {
				Util.PlaySound("sfxBtnDown", false);

				SendMessage("msgPlay");
				enabled = false;
			}
			
			if ( UIUtil.Button(new Rect(150, 270, 200, 70), GUIAlign.Bottom, GUIAlign.Center, optionButtonNormal, optionButtonDown) ) {		
				Util.PlaySound("sfxBtnDown", false);
				m_screenState = ScreenState.OPTIONS;
			}
			
			if ( UIUtil.Button(new Rect(150, 360, 200, 70), GUIAlign.Bottom, GUIAlign.Center, scoreButtonNormal, scoreButtonDown) ) {
				Util.PlaySound("sfxBtnDown", false);
				m_screenState = ScreenState.STATS;
			}
			
			if ( UIUtil.Button(new Rect(150, 450, 200, 70), GUIAlign.Bottom, GUIAlign.Center, MoreButtonNormal, MoreButtonDown) ) {		
				Util.PlaySound("sfxBtnDown", false);
				Application.OpenURL("http://moreapps.example");
			}
			
			if ( UIUtil.Button(new Rect(150, 540, 200, 70), GUIAlign.Bottom, GUIAlign.Center, FullButtonNormal, FullButtonDown) ) {		
				Util.PlaySound("sfxBtnDown", false);
				m_screenState = ScreenState.FULLVER;
			}
		}
	}
	
	public virtual void OnScreenOptionsGUI () {
		UIUtil.DrawBGTexAs4G("Options");
		// The icon name follows the current setting, for example "SoundOn" or "SoundOff", loaded
		// from Textures/UI on every OnGUI call.
		var _iconImg = "Sound" + ((!GameSetting.bSoundOn) ? "Off" : "On");
		var _icon = Resources.Load("Textures/UI/" + _iconImg, typeof(Texture2D)) as Texture2D;
		
		if ( UIUtil.Button( new Rect(130.0f, 250.0f, 100.0f, 100.0f), GUIAlign.Bottom, GUIAlign.Center, _icon, _icon ) ) {
			Util.PlaySound("sfxBtnDown", false);
			GameSetting.bSoundOn = ! GameSetting.bSoundOn;
			// 0 mutes every source that respects listener volume; the background music is excluded
			// by its ignoreListenerVolume flag.
			AudioListener.volume = ((GameSetting.bSoundOn) ? 1 : 0);
		}
		
		_iconImg = "Music" + ((!GameSetting.bMusicOn) ? "Off" : "On");
		_icon = Resources.Load("Textures/UI/" + _iconImg, typeof(Texture2D)) as Texture2D;
			
		if ( UIUtil.Button( new Rect(270.0f, 250.0f, 100.0f, 100.0f), GUIAlign.Bottom, GUIAlign.Center, _icon, _icon ) ) { 
			Util.PlaySound("sfxBtnDown", false);
			GameSetting.bMusicOn = ! GameSetting.bMusicOn;
			// Play resumes the music from where Pause left it. ScnRace.Pause also checks bMusicOn
			// when unpausing.
			if(GameSetting.bMusicOn)m_bgm.Play();
			else m_bgm.Pause();
		}
		
			
		if ( UIUtil.Button( new Rect(150.0f, 500.0f, 200.0f, 70.0f), GUIAlign.Bottom, GUIAlign.Center, mainBTNormal, mainBTDown ) ) {
			Util.PlaySound("sfxBtnDown", false);
			m_screenState = ScreenState.STATION;
		}
	}
	
	public virtual void OnScreenStatsGUI () {
		UIUtil.DrawBGTexAs4G("StatsBK");
		
		if ( UIUtil.Button( new Rect(150.0f, 580.0f, 200.0f, 70.0f), GUIAlign.Bottom, GUIAlign.Center, mainBTNormal, mainBTDown ) ) {
			Util.PlaySound("sfxBtnDown", false);
			m_screenState = ScreenState.STATION;
		}
		
		gstyle.fontSize = 45;
		// This shows GD.nCurrMarks as it stands. ScnRace zeroes it in Start and on each msgPlay.
		UIUtil.DrawLabel(new Rect(230.0f,320,50,50), GUIAlign.Center, GUIAlign.Center , GD.nCurrMarks.ToString() , gstyle);
		UIUtil.DrawLabel(new Rect(230.0f,490,50,50), GUIAlign.Center, GUIAlign.Center , GD.nBestCoin.ToString() , gstyle);
		
	}
	
	public virtual void OnScreenFullVerGUI () {
		UIUtil.DrawBGTexAs4G("FullVerBK");
		
		if ( UIUtil.Button( new Rect(150.0f, 500.0f, 200.0f, 70.0f), GUIAlign.Bottom, GUIAlign.Center, goBTNormal, goBTDown ) ) {
			Util.PlaySound("sfxBtnDown", false);
			Application.OpenURL("https://itunes.apple.com/us/app/block-run/idAPP_STORE_ID?ls=1&mt=8");
			// After opening the store page, the menu returns to the station.
			m_screenState = ScreenState.STATION;
		}
		
	}
	
	public virtual void msgShowHomeScreen () {
		// This only re-enables the menu; the sub-screen state is left as it was.
		enabled = true;
	}
}
