/*
 * Draws a stretched background and four textured buttons with Unity's immediate-mode GUI, and
 * quits when Escape is pressed. Start sizes each button's rectangle from the screen size. On every
 * GUI pass, the first click on a button sets its flag and swaps its rectangle for a smaller,
 * shifted one. clickSet tests whether a point lies inside a rectangle.
 */
using UnityEngine;

public class menu : MonoBehaviour {

    private Rect rectPlay;
    private Rect rectSet;
    private Rect rectAbout;
    private Rect rectQuit;

    public Texture2D tBackround;
    public Texture2D tPlay;
    public Texture2D tSet;
    public Texture2D tAbout;
    public Texture2D tQuit;

    public GUISkin skin;
    public GUIStyle style;

    private bool bPlay;
    private bool bSet;
    private bool bAbout;
    private bool bQuit;
    private Vector2 touchPos;

	void Start () {
        // Integer division on screen size, e.g. 1920x1080 puts the play button at (640, 540), 480
        // by 320, and the lower buttons at y = 270 * 3 = 810, each 480 square.
        rectPlay = new Rect(Screen.width / 3, Screen.height / 2, Screen.width / 4, Screen.width / 6);
        rectSet = new Rect(0, Screen.height / 4 * 3, Screen.width / 4, Screen.width / 4);
        rectAbout = new Rect(Screen.width / 4 + Screen.width / 8, Screen.height / 4 * 3, Screen.width / 4, Screen.width / 4);
        rectQuit = new Rect(Screen.width / 4 * 3, Screen.height / 4 * 3, Screen.width / 4, Screen.width / 4);
	}
	
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape)){
            Application.Quit();
        }
	}

    void OnGUI(){
        GUI.skin = skin;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tBackround, ScaleMode.StretchToFill, true, 0);

        // GUI.Button runs before the flag test, so the button is drawn every pass, and the flag
        // only keeps later clicks from moving it again.
        if(GUI.Button(rectPlay, tPlay) && !bPlay){
            bPlay = !bPlay;
            // The rectangle shifts by a sixteenth of the width and shrinks to a fifth of the width
            // by a sixth of the height, e.g. 1920x1080 gives (760, 660, 384, 180).
            rectPlay = new Rect(Screen.width / 3 + Screen.width / 16, Screen.height / 2 + Screen.width / 16, Screen.width / 5, Screen.height / 6);
        }
        if(bPlay){
            GUI.Button(rectPlay, tPlay);
        }

        if (GUI.Button(rectSet, tSet) && !bSet)
        {
            bSet = !bSet;
            rectSet = new Rect(Screen.width / 16, Screen.height / 4 * 3 + Screen.width / 16, Screen.width / 5, Screen.height / 6);
        }
        if (bSet)
        {
            GUI.Button(rectSet, tSet);
        }

        if (GUI.Button(rectAbout, tAbout) && !bAbout)
        {
            bAbout = !bAbout;
            rectAbout = new Rect(Screen.width / 4 + Screen.width / 8 + Screen.width / 16, Screen.height / 4 * 3 + Screen.width / 16, Screen.width / 5, Screen.height / 6);
        }
        if (bAbout)
        {
            GUI.Button(rectAbout, tAbout);
        }

        if (GUI.Button(rectQuit, tQuit) && !bQuit)
        {
            bQuit = !bQuit;
            // Two sixteenth-width offsets, e.g. 1440 + 120 + 120 = 1680 on a 1920-wide screen.
            rectQuit = new Rect(Screen.width / 4 * 3 + Screen.width / 16 + Screen.width / 16, Screen.height / 4 * 3 + Screen.width / 16, Screen.width / 5, Screen.height / 6);
        }
        if (bQuit)
        {
            GUI.Button(rectQuit, tQuit);
        }
    }

    bool clickSet(Rect rect, Vector2 pos){
        // Inclusive bounds, so a point on any edge counts as inside.
        if (pos.x >= rect.xMin && pos.x <= rect.xMax && pos.y >= rect.yMin && pos.y <= rect.yMax)
        {
            return true;
        }
        return false;
    }
}
