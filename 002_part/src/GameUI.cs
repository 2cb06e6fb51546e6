/*
 * Draws the in-game overlay with immediate-mode GUI: a letter counter, a normal or urgent letter
 * icon, a digit clock on a backing board, and a shrinking, falling fail sign. Start sizes every
 * rectangle from the screen size once, and OnGUI redraws them each GUI event. The static isFail
 * flag starts the fail animation; when the sign passes mid-screen the animation clears isFail and
 * setRc itself, so the next failure starts again from the letter icon's rectangle.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
	public GUISkin skin;
	private float width;        
	private float height;
	public Texture2D letterNumTexture;			
	private Rect rcLetterNum1;                  
	private Rect rcLetterNum2;
	private GUIStyle letterNumStyle;

	public Texture2D urgentLetter;
	public Texture2D nomalLetter;
	private Rect rcNorOrUrg;

	public Texture2D board;
	private Rect rcBoard;

	private Rect rcBar;
	private float numSize;

	public static bool isFail;
	private bool setRc;
	public static bool FailLetterType;

	public Texture2D normalFail;
	public Texture2D urgentFail;
	private Rect rcFail;
	private float nextTime;
	private float speed;

	/// <summary>
	/// Factor applied to most sizes set up in Start; 0.5 halves them.
	/// </summary>
	private float scale;

	public Texture2D[] num; 

	void Start()
	{
		width = Screen.width;
		height = Screen.height;
		scale = 0.5f;

		isFail = false;
		setRc = false;

		// Distance the fail sign drops per animation step: 1% of the screen height.
		speed = height * 0.01f;

		rcLetterNum1 = new Rect(width * 0.01f, height * 0.01f * scale, width * 0.232f * scale, height * 0.095f * scale);
		// Placed straight after rcLetterNum1 so the number sits to the right of the label texture.
		rcLetterNum2 = new Rect(rcLetterNum1.xMax, rcLetterNum1.yMin, width * 0.06f * scale, height * 0.095f * scale);
		letterNumStyle = skin.GetStyle("LETTERNUM");
		letterNumStyle.fontSize = (int)(width * 0.12f * scale);

		rcNorOrUrg = new Rect(width * 0.01f, height * 0.12f * scale, width * 0.26f * scale, height * 0.12f * scale);

		rcBoard = new Rect(width * 0.42f, 0, width * 0.15f * scale, width * 0.15f * scale);
		rcBar = new Rect(width * 0.85f, height * 0.07f * scale, width * 0.1f * scale, width * 0.18f * scale);
		numSize = width * 0.1f * scale;
		// Overrides the square height set above; the board width is recomputed each frame in
		// ClockBar.
		rcBoard.height = 3 * numSize;
	}

	private void LetterNumLabel()
	{
		GUI.Label(rcLetterNum1, letterNumTexture);
		// The displayed number is MapGuide.getLetterNum() plus one.
		GUI.Label(rcLetterNum2, (MapGuide.getLetterNum() + 1).ToString(), letterNumStyle);
	}

	private void showNormalOrUrgent()
	{
		if (MapGuide.NormalOrUrgent)
		{
			GUI.DrawTexture(rcNorOrUrg, urgentLetter);
		}
		else
		{
			GUI.DrawTexture(rcNorOrUrg, nomalLetter);
		}
	}

	private void ClockBar()
	{
		// Fractions are dropped by the int cast. For 0 or less neither loop runs, so no digits
		// appear and the board is one numSize wide.
		int timeBlank = (int)MapGuide.getTimeBlank();
		int oneNum = 0;
		Rect rcNum = new Rect(rcBar);
		int len = 0;
		int temp = timeBlank;
		Rect rcTemp = new Rect(rcNum);

		// Counts the digits and steps a copy of the rectangle left by one numSize per digit. For
		// 125: len is 3 and rcTemp.x is rcBar.x minus 3 numSize, so the board starts 2.5 numSize
		// left of rcBar and is 4 numSize wide.
		while (temp > 0)
		{
			temp /= 10;
			rcTemp.x -= numSize;
			len++;
		}

		rcBoard.x = rcTemp.x + numSize/2;
		rcBoard.width = numSize * (len + 1);

		GUI.DrawTexture(rcBoard, board);

		// Draws digits right to left, least significant at rcBar; for 125 the 5 is at rcBar.x, the
		// 2 one numSize left, the 1 two numSize left.
		while (timeBlank > 0)
		{
			oneNum = timeBlank % 10;
			GUI.DrawTexture(rcNum, num[oneNum]);
			len++;
			rcNum.x -= numSize;
			timeBlank /= 10;
		}
	}

	private void FailAnimation()
	{
		nextTime += Time.deltaTime;
		// A step runs only once more than 0.03 s have built up, shrinking the sign to 95% and
		// moving it down.
		if(nextTime > 0.03f)
		{
			nextTime = 0;
			rcFail.width *= 0.95f;
			rcFail.height *= 0.95f;
			// Raising yMax first and then yMin moves the rectangle down by speed without changing
			// its height.
			rcFail.yMax += speed;
			rcFail.yMin += speed;
		}
		if(FailLetterType)
		{
			GUI.DrawTexture(rcFail, urgentFail);
		}
		else
		{
			GUI.DrawTexture(rcFail, normalFail);
		}
		// Once the bottom edge passes mid-screen, clearing both flags stops the animation and lets
		// the next failure reset the rectangle.
		if(rcFail.yMax > height * 0.5f)
		{
			isFail = false;
			setRc = false;
		}
	}

	void OnGUI()
	{
		LetterNumLabel();
		showNormalOrUrgent();
		ClockBar();
		// The fail sign moves once a frame, on the repaint event.
		if (isFail && Event.current.type == EventType.Repaint)
		{
			if(!setRc)
			{
				setRc = true;
				// Each failure starts the sign at the letter icon's position and size.
				rcFail = new Rect(rcNorOrUrg); 
			}
			FailAnimation();
		}
	}

	void Update()
	{

	}
}
