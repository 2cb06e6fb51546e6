/*
 * Slides a notice texture across the screen. PlayMessage or the static playIndex requests a
 * notice, Update picks its texture and resets its position, and OnGUI moves it on each repaint.
 * The notice slides in from the left and holds for four seconds once it passes 30% of the width.
 * It then slides out and stops after leaving the right edge.
 */
using UnityEngine;

public class MessageUI : MonoBehaviour
{
    private float width,height;
    /// <summary>
    /// Pending request, -1 when none; Update consumes it and resets it to -1, so each request
    /// starts the animation once. Values other than 0, 1 and 2 are just cleared.
    /// </summary>
    public static int playIndex;
	public Texture2D letterDestroy;
	public Texture2D timeout;
	public Texture2D letterAchieve;
	private Texture2D message;

    private Rect rcLetterDestroy;
    private float speedLetterDestroy;
    /// <summary>
    /// Animation state: 0 idle, 1 sliding in, 2 holding, 3 sliding out.
    /// </summary>
    private short isPlayLetterDestroy;

    private float stopTime;

    // Use this for initialization
    void Start()
    {

        width = Screen.width;
        height = Screen.height;
        playIndex = -1;
        rcLetterDestroy = new Rect(- width*0.4f , height * 0.4f, width * 0.4f,width*0.08f);
        isPlayLetterDestroy = 0;
        // Moves 0.8 screen widths a second: from -0.4w to 0.3w takes 0.875 s, and from 0.3w to
        // past w takes another 0.875 s.
        speedLetterDestroy = width * 0.8f;
    }


    private void playLetterDestroy()
    {
        if (isPlayLetterDestroy != 2)
        {
            rcLetterDestroy.x += speedLetterDestroy * Time.deltaTime;
        }
        GUI.DrawTexture(rcLetterDestroy,message);

        if (isPlayLetterDestroy<2 && rcLetterDestroy.x > width * 0.3f)
        {
            isPlayLetterDestroy = 2;
            stopTime = 0.0f;
        }
        else if (isPlayLetterDestroy == 2)
        {
            stopTime += Time.deltaTime;
            if (stopTime > 4)
            {
                isPlayLetterDestroy = 3;
            }

        }
        else if (isPlayLetterDestroy == 3 && rcLetterDestroy.x > width)
        {
            isPlayLetterDestroy = 0;
        }


    }

    void OnGUI()
    {
        // OnGUI runs for several events a frame; the notice moves and is timed once, on repaint.
        if (isPlayLetterDestroy != 0 && Event.current.type == EventType.Repaint)
        {
            playLetterDestroy();
        }

    }

    void Update()
    {
        if(playIndex != -1)
        {
			// Each branch restarts the slide from the left, even in the middle of a running
			// animation.
			if(playIndex == 0)  //timeout
			{
				message = timeout;
				rcLetterDestroy.x = -width*0.4f;
                isPlayLetterDestroy=1;
			}
            else if (playIndex == 1)//letter destroy
            {
				message = letterDestroy;
				rcLetterDestroy.x = -width*0.4f;
                isPlayLetterDestroy = 1;
            }
			else if (playIndex == 2)//letter achieve
			{
				message = letterAchieve;
				rcLetterDestroy.x = -width*0.4f;
				isPlayLetterDestroy=1;
			}

            playIndex = -1;
        }
    }

    public void PlayMessage(int index)
    {
        playIndex = index;
    }
}
