/*
 * Runs a Unity menu screen. On start it plays the title and game music loops and applies the saved
 * volume. Each frame it may show one Chartboost interstitial and quits when Escape is pressed. On
 * a mouse click it raycasts from the main camera and acts on the clicked ButtonId's id string by
 * playing a sound, starting a menu animation, loading a scene, clearing objects or quitting. The
 * public methods open web pages, load the main menu, show the Google Play leaderboard or quit.
 */
using UnityEngine;
using ChartboostSDK;

public class MenuManipulator : MonoBehaviour {

	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public GameObject entireMenu;
	public GameObject back;
	public GameObject howToPlay;

	GameObject prepare;
	GameObject clouds;
	GameObject help1;
	public bool loading;
	bool onceHelp;
	bool onceSound;
	bool soundOnOff;

	float waiting;
	float bulletTimer;

	SoundManager soundScript;
	public ButtonId buttonPressed;
	RaycastHit hit;
	public Transform cloudsPos;
	public Transform helpPos;
	private bool _showChartBoost;

    private static bool IsAuthenticated = false;

    // Use this for initialization
    void Start () 
	{
		// Every later PlaySound call uses this reference, so a SoundManager must sit on the same
		// GameObject.
		soundScript = this.gameObject.GetComponent<SoundManager> ();

		soundScript.PlaySound (Sounds.BgmTitle, true, 0.1f);
		soundScript.PlaySound (Sounds.BgmGame, true, 0.1f);

        // With no saved "volume" key the volume is 0.5, and the local AudioSource is set to match
        // the listener.
        AudioListener.volume = PlayerPrefs.GetFloat("volume", 0.50f);
        GetComponent<AudioSource>().volume = AudioListener.volume;

    }

	public void MainMenuButton()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void LeaderBoardButton()
	{
        soundScript.PlaySound(Sounds.Select5, false, 1);
		GooglePlayManager.Instance.ShowLeaderBoardsUI();
	}

	public void CSZButton()
	{
		
		soundScript.PlaySound (Sounds.Select5, false, 1);
		Application.OpenURL("https://apps.example/details?id=com.example.zombiegame");
	}


	public void ShopButton()
	{
		soundScript.PlaySound (Sounds.Select5, false, 1);
		Application.OpenURL("https://apps.example/details?id=com.example.runnergame");
	}
	

	public void FacebookButton()
	{
		soundScript.PlaySound (Sounds.Select5, false, 1);
		Application.OpenURL("https://social.example/gamestudio");
	}

	public void ExitButton()
	{
		Application.Quit ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Caching is requested every frame, before the availability check.
		Chartboost.cacheInterstitial(CBLocation.Default);
		// The flag keeps this to one interstitial per instance of the component, and a missing
		// "CheckHideAdd" key reads as 0, so ads show by default.
		if (Chartboost.hasInterstitial(CBLocation.Default) && _showChartBoost == false  && PlayerPrefs.GetInt("CheckHideAdd") == 0)
		{
			Chartboost.showInterstitial(CBLocation.Default);
			_showChartBoost = true;
			print("Show Chartboost");
		}
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit ();
		}
		if(Input.GetMouseButtonDown (0))
		{
			
			// Buttons are 3D colliders found through Camera.main, which must exist for clicks to
			// work.
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast (ray, out hit))
			{
				
				// Each id is tested in its own if, and the strings differ, so at most one branch
				// runs per click.
				if(hit.collider.gameObject.GetComponent<ButtonId>())
				{
					buttonPressed = hit.collider.gameObject.GetComponent<ButtonId>();

					if(buttonPressed.id == "sound")
					{
						Application.LoadLevelAsync("MenuSet");
					}
					if(buttonPressed.id == "toNextLevel")
					{
						soundScript.PlaySound(Sounds.Select5, false, 1);
						Reset();
					}

					if(buttonPressed.id == "levels")
					{
						soundScript.PlaySound(Sounds.Select5, false, 1);
						Application.LoadLevel("ChosePlayer");
					}

					if(buttonPressed.id == "play")
					{
						soundScript.PlaySound(Sounds.Select5, false, 1);
						entireMenu.GetComponent<Animation>().Play("@PlayToLevelSurvivor");
					}
					if(buttonPressed.id == "BackFromHow")
					{
						soundScript.PlaySound(Sounds.Close, false, 0.5f);
						entireMenu.GetComponent<Animation>().Play("@HowToPlay");
					}
					if(buttonPressed.id == "exit")
					{
						Application.Quit();
					}

					if(buttonPressed.id == "back1")
					{
						soundScript.PlaySound(Sounds.Close, false, 0.5f);
						entireMenu.GetComponent<Animation>().Play("@LevelSurvivorToPlay");
					}
					if(buttonPressed.id == "back2")
					{
						soundScript.PlaySound(Sounds.Close, false, 0.5f);
						entireMenu.GetComponent<Animation>().Play("@SelectLevelsToLevelSurvivor");
					}
				
				}
			}
		}
		// A second raycast in the same frame handles "restart" and "toMenu", skipping hits that
		// have no ButtonId.
		if(Input.GetMouseButtonDown (0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast (ray, out hit))
			{
				
				buttonPressed = hit.collider.gameObject.GetComponent<ButtonId>();
				
				if(buttonPressed != null)
				{
					if(buttonPressed.id == "restart")
					{


						soundScript.PlaySound(Sounds.Select5, false, 1);
						Reset();
					}
					if(buttonPressed.id == "toMenu")
					{
						soundScript.PlaySound(Sounds.Select5, false, 1);
						// The animation starts first, then Reset removes the prepare and clouds
						// objects.
						entireMenu.GetComponent<Animation>().Play("@LoadingToLevels");
						Reset();
					}
				}
			}
		}

		// While loading is true, waiting grows by frame time until it reaches 3 seconds, which is
		// about 180 frames at 60 fps.
		if(loading == true && waiting < 3.0f)
		{
			waiting += Time.deltaTime;
		}
	}

	/// <summary>
	/// The null checks make repeated calls harmless, and Destroy removes each object at the end of
	/// the frame.
	/// </summary>
	void Reset()
	{
		if(prepare != null)
		{
			Destroy(prepare.gameObject);
		}
		
		if(clouds != null)
		{
			Destroy(clouds.gameObject);
		}
		
	}
}
