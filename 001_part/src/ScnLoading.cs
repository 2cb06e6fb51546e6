/*
 * Shows a loading bar while another scene loads. LoadScreen stores the target scene and time in
 * statics and switches to "scnLoading". There, Start reads those statics, begins an async load of
 * the target and plans the first bar stage. While loading, each stage eases the bar halfway
 * through what remains over s_time/2 seconds. Once loading is done, one 0.3-second stage fills the
 * rest, and the component removes itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScnLoading : MonoBehaviour {
	[NonSerialized]
	static public string	s_loadScene = "scnRace";
	
	[NonSerialized]
	static public float		s_time = 1;
	
	public Texture2D background;
	public Texture2D loadingFrame;
	public Texture2D loadingBar;
	
	private AsyncOperation	m_asyncLoading;
	private float			m_percent = 0;
	private float			m_oldPercent = 0;
	private float			m_dstPercent = 0;
	private float			m_dstTm = 0;
	private float			m_curTm = 0;
	
	public virtual void Start () {
		// Keeps the object alive when the loaded scene replaces this one, so the bar can finish.
		DontDestroyOnLoad(this);
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		m_asyncLoading = Application.LoadLevelAsync(s_loadScene);
		PrepareNextTarget();
	}
	
	public virtual void OnGUI () {
		UIUtil.DrawBGTexture(background);
		
		var _width = 300.0f;
		var _height = loadingFrame.height * _width / loadingFrame.width;
		
		// The source width is 56 + 393 * m_percent texture pixels, scaled to the 300-wide frame.
		// For example, 56 at 0 and 449 at 1.
		var _barWidth = (63.0f - 7 + (470.0f-77)*m_percent) * _width / loadingBar.width;
		
		UIUtil.DrawTexAs4G( (UIUtil.SCR_NRM_CX - _width)/2, 500, _barWidth, _height, loadingBar, new Rect(0, 0, 63.0f  - 7 + (470.0f-77)*m_percent,  loadingBar.height) );
		UIUtil.DrawTexAs4G( (UIUtil.SCR_NRM_CX - _width)/2, 500, _width, _height, loadingFrame, new Rect(0, 0, loadingFrame.width, loadingFrame.height) );	
	}
	
	public virtual void PrepareNextTarget () {
		// Example with s_time 1 and loading not done: the bar goes 0→0.5 over 0.5 s, then
		// 0.5→0.75, and keeps closing in on 1 without reaching it. Once isDone, the remainder
		// fills in 0.3 s.
		m_dstTm = (m_asyncLoading.isDone) ? 0.3f : s_time/2;
		m_oldPercent = m_percent;
		m_dstPercent = (m_asyncLoading.isDone) ? (1 - m_percent) : (1 - m_percent)/2;
		m_curTm = m_dstTm;
	}
	
	public virtual void Update () {
		// Destroy(this) removes only this component once the bar is full and the load is done.
		if(m_percent == 1 && m_asyncLoading.isDone) Destroy(this);
		else if(m_curTm <= 0) PrepareNextTarget();
		else {
			// When m_curTm reaches 0 or less, the next stage is planned on the following frame.
			m_curTm -= Time.deltaTime;
			m_percent = m_oldPercent + m_dstPercent * Mathf.Clamp01(1 - m_curTm/m_dstTm);
		}
	}

	static public void LoadScreen (  string _scene, float _time  ) {
		s_loadScene = _scene;
		s_time = _time;
		Application.LoadLevel("scnLoading");
	}
}
