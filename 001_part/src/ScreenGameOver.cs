/*
 * Game-over overlay. It is hidden at Start and shown by msgShowGameOverScreen, which first calls
 * GD.UpdateYourNewMark. It shows GD.nCurrMarks and GD.nCoin with Replay and Home buttons. Each
 * button hides the overlay before sending msgPlay or msgShowHomeScreen to this object.
 */
using UnityEngine;

[System.Serializable]
public class ScreenGameOver : MonoBehaviour {
	public Texture2D		homeButtonNormal;
	public Texture2D		homeButtonDown;
	public Texture2D		replayButtonNormal;
	public Texture2D		replayButtonDown;
	public GUIStyle			gstyle;
	
	public virtual void Start () {
		// Stays hidden until ScnRace sends msgShowGameOverScreen.
		enabled = false;
	}
	
	public virtual void Update () {}
	
	public virtual void OnGUI () {
		UIUtil.DrawBGTexAs4G( "GameOverBK" );
		
		if( UIUtil.Button( new Rect(150.0f, 500.0f, 200.0f, 70.0f), GUIAlign.Top, GUIAlign.Center, replayButtonNormal, replayButtonDown ) ) {
			enabled = false;
			SendMessage("msgPlay");
		}
		
		if( UIUtil.Button( new Rect(150.0f, 600.0f, 200.0f, 70.0f), GUIAlign.Top, GUIAlign.Center, homeButtonNormal, homeButtonDown ) ) {
			enabled = false;
			SendMessage("msgShowHomeScreen");
		}		
		
		gstyle.fontSize = 45;
		UIUtil.DrawLabel(new Rect(260.0f,303,50,50), GUIAlign.Top, GUIAlign.Center , GD.nCurrMarks.ToString() , gstyle);
		UIUtil.DrawLabel(new Rect(260.0f,429,50,50), GUIAlign.Top, GUIAlign.Center , GD.nCoin.ToString() , gstyle);
		
	}

	public virtual void msgShowGameOverScreen () {
		// The new mark is recorded before the overlay appears.
		GD.UpdateYourNewMark();
		enabled = true;
	}
}
