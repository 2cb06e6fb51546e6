/*
 * Settings screen with a sound slider and a sensitivity slider over a faded background, plus a
 * Back button. Both values are read from PlayerPrefs in Start and written back from OnGUI whenever
 * the slider value differs from the stored one. Pressing Back latches bBack, and the next Update
 * loads the "GUI" scene; Escape quits the application.
 */
using UnityEngine;

public class MenuSet : MonoBehaviour {
    public Texture2D tMenuAbout;//菜单界面按钮贴图
    public GUISkin menuSkin;//menu皮肤
    public Texture2D tmenuSetBack;//Back按钮贴图
    public GUIStyle myStyle;//皮肤style
    bool bBack;//Back按钮状态
    Rect rectBack;//Back按钮位置
	/// <summary>
	/// Start replaces the initial 5 with the stored "Sensitive" value, or 0 when none has been
	/// saved.
	/// </summary>
	private float sliderSensitiveValue = 5;

	// Use this for initialization
	void Start () {
		// The button is a square a quarter of the screen width wide, anchored at three quarters
		// across and seven eighths down.
		rectBack = new Rect (Screen.width * 3 / 4, Screen.height * 7 / 8, Screen.width / 4, Screen.width / 4);

		//设置文本大小
		menuSkin.label.fontSize = (int)(Screen.width * 0.05f);

		//加载游戏音效

		AudioListener.volume = PlayerPrefs.GetFloat ("volume", 0.5f);

		//加载游戏灵敏度
		sliderSensitiveValue = PlayerPrefs.GetFloat ("Sensitive", 0);
	}

	void Update () {
        if((Input.GetKeyDown(KeyCode.Escape)) )
        {
			
			Application.Quit();
        }
        if(bBack)
        {
            rectBack = new Rect(Screen.width * 0.75f + Screen.width * 0.0416f, Screen.height * 0.875f + Screen.width * 0.0416f, Screen.width * 0.3055f, Screen.width * 0.3055f);
			Application.LoadLevel ("GUI");
        }
	}
    void OnGUI()
    {
        GUI.skin = menuSkin;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tMenuAbout, ScaleMode.StretchToFill, true, 0.55f);
		GUI.Label(new Rect(Screen.width / 12, Screen.height / 3 - Screen.height/10, Screen.width/4, Screen.height/13), "Sound");
		GUI.Label(new Rect(Screen.width / 12, Screen.height / 3 + Screen.height/6 - Screen.width/10 + Screen.height/12, Screen.width * 0.35f, Screen.height/13), "Sensitive");
		AudioListener.volume = GUI.HorizontalSlider (new Rect (Screen.width / 8, Screen.height / 3, Screen.width / 3 * 2, Screen.height / 18), AudioListener.volume, 0.0f, 1.0f);
		// Comparing against the stored value means PlayerPrefs is written and saved only on frames
		// where the slider moved.
		if (PlayerPrefs.GetFloat ("volume", 0.5f) != AudioListener.volume) {
			PlayerPrefs.SetFloat ("volume", AudioListener.volume);
			PlayerPrefs.Save();
		}
		// The sensitivity slider runs from 0 to 10.
		sliderSensitiveValue = GUI.HorizontalSlider (new Rect (Screen.width / 8, Screen.height / 3 + Screen.height/6 - Screen.width/10 + Screen.height/12 + Screen.height/10, Screen.width / 3 * 2, Screen.height/18), sliderSensitiveValue, 0, 10);
		if (PlayerPrefs.GetFloat ("Sensitive", 0) != sliderSensitiveValue) {
			PlayerPrefs.SetFloat ("Sensitive", sliderSensitiveValue);
			PlayerPrefs.Save();
		}
		// The !bBack check lets the click register once, so the sound plays a single time.
		if(GUI.Button(rectBack, tmenuSetBack, myStyle)&&!bBack)
        {
            bBack = !bBack;
            GetComponent<AudioSource>().Play();
        }
    }
}
