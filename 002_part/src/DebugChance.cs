/*
 * Debug panel that reads one level's tuning values from PlayerPrefs, shows them as editable text
 * fields and writes the edited values back. Start caches the screen size, and OnGUI first draws
 * only a level-number field and a "show" button. Pressing "show" parses the level number and calls
 * getInit, which loads the stored values multiplied by 1000 into the text fields. The "save"
 * button calls save, which parses the fields, divides them by 1000 and stores them under the same
 * keys. Escape returns to the SelectBarrier scene.
 */
using UnityEngine;

public class DebugChance : MonoBehaviour {
	int barri=0;
	int normal;
	int urgent;
	float StepLimitX;
	float StepLimitY;
	float timeLength;
	float coinChance;
	float propChance0;
	float propChance1;
	float propChance2;
	float obstacleChance0;
	float obstacleChance1;
	string strbarri=string.Empty;
	string strnormal;
	string strurgent;
	string strStepLimitX;
	string strStepLimitY;
	string strtimeLength;
	string strcoinChance;
	string strpropChance0;
	string strpropChance1;
	string strpropChance2;
	string strobstacleChance0;
	string strobstacleChance1;
	/// <summary>
	/// Set once in Start; every GUI rect is a fraction of these, so the layout follows the screen
	/// size at startup.
	/// </summary>
	float width;
	float height;
	/// <summary>
	/// Stays false until "show" is pressed; it then reveals the edit fields and hides the "show"
	/// button, so barri cannot change afterwards.
	/// </summary>
	bool show;
	// Use this for initialization
	void Start () {
		 width = Screen.width;
    	 height = Screen.height;
		 barri=0;
		 show=false;
	}
	/// <summary>
	/// Builds the number digit by digit, multiplying the running total by 10 and adding each
	/// character's offset from '0': "305" gives 3, 30, 305, and an empty string gives 0.
	/// </summary>
	int getInt(string str){
		int n=0;
		for(int i=0;i<str.Length;i++){
			int num=str[i]-'0';
			n*=10;
			n+=num;
		}
		return n;
	}
	void OnGUI() {
		strbarri=GUI.TextField(new Rect(width * 0.01f, height * 0.01f, width * 0.2f, height * 0.1f),strbarri);
		if (!show&&GUI.Button(new Rect(width * 0.21f, height * 0.01f, width * 0.2f, height * 0.2f),"show")) {
			show=true;
			// barri must be set before getInit, because every key is built from it.
			barri=getInt(strbarri);
			getInit();
        }
		if(show){
			strnormal=GUI.TextField(new Rect(width * 0.01f, height * 0.15f, width * 0.2f, height * 0.1f),strnormal);
			strurgent=GUI.TextField(new Rect(width * 0.5f, height * 0.15f, width * 0.2f, height * 0.1f),strurgent);
			strStepLimitX=GUI.TextField(new Rect(width * 0.01f, height * 0.25f, width * 0.2f, height * 0.1f),strStepLimitX);
			strStepLimitY=GUI.TextField(new Rect(width * 0.5f, height * 0.25f, width * 0.2f, height * 0.1f),strStepLimitY);
			strtimeLength=GUI.TextField(new Rect(width * 0.8f, height * 0.25f, width * 0.2f, height * 0.1f),strtimeLength);
			

			strcoinChance=GUI.TextField(new Rect(width * 0.01f, height * 0.42f, width * 0.2f, height * 0.15f),strcoinChance);
			strobstacleChance0=GUI.TextField(new Rect(width * 0.5f, height * 0.42f, width * 0.2f, height * 0.15f),strobstacleChance0);
			strobstacleChance1=GUI.TextField(new Rect(width * 0.8f, height * 0.42f, width * 0.2f, height * 0.15f),strobstacleChance1);
			strpropChance0=GUI.TextField(new Rect(width * 0.01f, height * 0.67f, width * 0.2f, height * 0.15f),strpropChance0);
			strpropChance1=GUI.TextField(new Rect(width * 0.5f, height * 0.67f, width * 0.2f, height * 0.15f),strpropChance1);
			strpropChance2=GUI.TextField(new Rect(width * 0.8f, height * 0.67f, width * 0.2f, height * 0.15f),strpropChance2);
			if (GUI.Button(new Rect(width * 0.01f, height * 0.8f, width * 0.2f, height * 0.1f),"save")) {
				save();
        }
		}
    }
	void getInit(){
		// Keys are "Barri" + level + name, so level 2 reads "Barri2StepLimitX". Values are scaled
		// by 1000 so fractions show as whole numbers, e.g. 0.25 becomes 250. A missing key reads
		// as 0.
		StepLimitX=PlayerPrefs.GetFloat("Barri"+barri+"StepLimitX")*1000;
		StepLimitY=PlayerPrefs.GetFloat("Barri"+barri+"StepLimitY")*1000;
		normal=PlayerPrefs.GetInt("Barri"+barri+"Normal")*1000;
		urgent=PlayerPrefs.GetInt("Barri"+barri+"Urgent")*1000;
		// The key spelling "timeLenght" must match the one used in save.
		timeLength=PlayerPrefs.GetFloat("Barri"+barri+"timeLenght")*1000;
		coinChance=PlayerPrefs.GetFloat("Barri"+barri+"coinChance")*1000;
		propChance0=PlayerPrefs.GetFloat("Barri"+barri+"propChance0")*1000;
		propChance1=PlayerPrefs.GetFloat("Barri"+barri+"propChance1")*1000;
		propChance2=PlayerPrefs.GetFloat("Barri"+barri+"propChance2")*1000;
		obstacleChance0=PlayerPrefs.GetFloat("Barri"+barri+"obstacleChance0")*1000;
		obstacleChance1=PlayerPrefs.GetFloat("Barri"+barri+"obstacleChance1")*1000;
		strnormal=normal.ToString();
	strurgent=urgent.ToString();
	strStepLimitX=StepLimitX.ToString();
	strStepLimitY=StepLimitY.ToString();
	strtimeLength=timeLength.ToString();
	strcoinChance=coinChance.ToString();
	strpropChance0=propChance0.ToString();
	strpropChance1=propChance1.ToString();
	strpropChance2=propChance2.ToString();
	strobstacleChance0=obstacleChance0.ToString();
	strobstacleChance1=obstacleChance1.ToString();
	}
	void save(){
		// Reverses the scaling from getInit: the text "250" is stored as 0.25f.
		StepLimitX=getInt(strStepLimitX)/1000f;
		StepLimitY=getInt(strStepLimitY)/1000f;
		// Normal and Urgent use integer division, so "1500" is stored as 1 and "999" as 0.
		normal=getInt(strnormal)/1000;
		urgent=getInt(strurgent)/1000;
		timeLength=getInt(strtimeLength)/1000f;
		coinChance=getInt(strcoinChance)/1000f;
		propChance0=getInt(strpropChance0)/1000f;
		propChance1=getInt(strpropChance1)/1000f;
		propChance2=getInt(strpropChance2)/1000f;
		obstacleChance0=getInt(strobstacleChance0)/1000f;
		obstacleChance1=getInt(strobstacleChance1)/1000f;
		PlayerPrefs.SetInt ("Barri" + barri + "Normal", normal);
    PlayerPrefs.SetInt ("Barri" + barri + "Urgent", urgent);
    PlayerPrefs.SetFloat ("Barri" + barri + "StepLimitX", StepLimitX);
    PlayerPrefs.SetFloat ("Barri" + barri + "StepLimitY", StepLimitY);
		PlayerPrefs.SetFloat ("Barri" + barri + "timeLenght", timeLength);
		
    PlayerPrefs.SetFloat ("Barri" + barri + "coinChance", coinChance);
		PlayerPrefs.SetFloat ("Barri" + barri + "propChance0", propChance0);
		PlayerPrefs.SetFloat ("Barri" + barri + "propChance1", propChance1);
    PlayerPrefs.SetFloat ("Barri" + barri + "propChance2", propChance2);
		PlayerPrefs.SetFloat ("Barri" + barri + "obstacleChance0", obstacleChance0);
    PlayerPrefs.SetFloat ("Barri" + barri + "obstacleChance1", obstacleChance1);

		// These two counts are always written under level 0, whatever barri is.
		PlayerPrefs.SetInt ("Barri" + 0 + "propNum", 3);
		PlayerPrefs.SetInt ("Barri" + 0 + "obstacleNum", 2);
		
		
	  // Writes all the values set above to disk.
	  PlayerPrefs.Save ();
	}
	// Update is called once per frame
	void Update () {
		// Escape loads the SelectBarrier scene.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("SelectBarrier");
	}
}
