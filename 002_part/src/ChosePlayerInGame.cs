/*
 * Shows exactly one of eleven character models in the scene, picked by the skin ID stored through
 * SaveManager. Start must load the saved data before choosing, because the choice reads the static
 * SaveManager.currentSkinID, which holds its default of 0 until LoadData has run.
 */
using UnityEngine;

public class ChosePlayerInGame : MonoBehaviour {

	/// <summary>
	/// Each field is one character model set in the Inspector; CheckPlayer enables one and disables
	/// the other ten, so every slot must be assigned or SetActive fails.
	/// </summary>
	public GameObject Danbo;
	public GameObject Hulk;
	public GameObject Captain;
	public GameObject Flash;
	public GameObject Ninja;
	public GameObject Hammer;
	public GameObject NinjaLady;
	public GameObject Police;
	public GameObject SuperKid;
	public GameObject Farmer;
	public GameObject SantaClaus;


	// Use this for initialization
	void Start () {
		// Loading first makes currentSkinID reflect the stored choice; on a first run LoadData
		// writes the defaults and the ID stays 0, so Danbo is shown.
		SaveManager.LoadData ();
		CheckPlayer ();
	} 

	/// <summary>
	/// Maps skin ID 0 to 10 onto the fields in declaration order, for example ID 3 turns on only
	/// Flash. Any other ID matches no branch and leaves every model in whatever active state the
	/// scene gave it.
	/// </summary>
	void CheckPlayer() {
		if ( SaveManager.currentSkinID == 0) {
			Danbo.SetActive (true);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 1) {
			Danbo.SetActive (false);
			Hulk.SetActive (true);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 2) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (true);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 3) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (true);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 4) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (true);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 5) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (true);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 6) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (true);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 7) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (true);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 8) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (true);
			Farmer.SetActive (false);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 9) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (true);
			SantaClaus.SetActive (false);
		} else if (SaveManager.currentSkinID == 10) {
			Danbo.SetActive (false);
			Hulk.SetActive (false);
			Captain.SetActive (false);
			Flash.SetActive (false);
			Ninja.SetActive (false);
			Hammer.SetActive (false);
			NinjaLady.SetActive (false);
			Police.SetActive (false);
			SuperKid.SetActive (false);
			Farmer.SetActive (false);
			SantaClaus.SetActive (true);
		}


	}

}
