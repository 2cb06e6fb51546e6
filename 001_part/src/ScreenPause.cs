/*
 * Pause overlay. It is hidden at Start, shown by msgShowPauseScreen, and Resume hides it and sends
 * msgResume so ScnRace can unpause.
 */
using UnityEngine;

[System.Serializable]
public class ScreenPause : MonoBehaviour {
	public Texture2D		resumeButtonNormal;
	public Texture2D		resumeButtonDown;
	
	public virtual void Start () {
		enabled = false;
	}
	
	public virtual void Update () {}
	
	public virtual void OnGUI () {
		GUI.Box( new Rect(0.0f, 0.0f, Screen.width, Screen.height), string.Empty );
		UIUtil.DrawBGTexAs4G( "Options" );
		if( UIUtil.Button( new Rect(150.0f, 310.0f, 200.0f, 70.0f), GUIAlign.Center, GUIAlign.Center, resumeButtonNormal, resumeButtonDown ) ) {
			// Hidden first, so ScnRace.OnApplicationPause, which checks whether this component is
			// enabled, sees the overlay closed.
			enabled = false;
			SendMessage("msgResume");
		}
	}
	
	public virtual void msgShowPauseScreen () {
		enabled = true;
	}
}
