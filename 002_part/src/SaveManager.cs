/*
 * Keeps the chosen skin, per-skin unlock flags and a button counter in static fields shared by
 * every scene, mirrored to PlayerPrefs. LoadData must run before these are read. On a first run,
 * with no "Skin ID" key, it writes the current field values as defaults; otherwise it reads every
 * key back. SaveData writes all fields and flushes them, and its key strings must match those in
 * LoadData exactly.
 */
using UnityEngine;
public static class SaveManager {

	/// <summary>
	/// Index into the skins; ChosePlayerInGame handles 0 to 10.
	/// </summary>
	public static int currentSkinID = 0;


	//Unlocked Skin
	public static int CaptainUnlocked = 0;
	public static int FlashUnlocked = 0;
	public static int NinjaUnlocked = 0;
	public static int HammerUnlocked = 0;
	public static int NinjaLadyUnlocked = 0;
	public static int PoliceUnlocked = 0;
	public static int SuperKidUnlocked = 0;
	public static int FarmerUnlocked = 0;
	public static int SantaClausUnlocked = 0;

	//Add Coin More Button
	public static int addCoinMoreButton = 0 ; 


	public static void LoadData() {
		// The "Skin ID" key alone marks whether data exists; if it is present, any other missing
		// key reads back as 0.
		if ( !PlayerPrefs.HasKey("Skin ID")) {
			//Player Prefs Save

			PlayerPrefs.SetInt("Skin ID",currentSkinID);

			//Method skin Unlocked
			PlayerPrefs.SetInt("Captain Unlocked", CaptainUnlocked);
			PlayerPrefs.SetInt("Flash Unlocked", FlashUnlocked);
			PlayerPrefs.SetInt("Ninja Unlocked", NinjaUnlocked);
			PlayerPrefs.SetInt("Hammer Unlocked", HammerUnlocked);
			PlayerPrefs.SetInt("Police Unlocked", PoliceUnlocked);
			PlayerPrefs.SetInt("NinjaLady Unlocked", NinjaLadyUnlocked);
			PlayerPrefs.SetInt("SuperKid Unlocked", SuperKidUnlocked);
			PlayerPrefs.SetInt("Farmer Unlocked", FarmerUnlocked);
			PlayerPrefs.SetInt("SantaClaus Unlocked", SantaClausUnlocked);

			//Player Prefs Save 
			PlayerPrefs.SetInt("Add Coin More Button", addCoinMoreButton);


			// Flushes the defaults to storage so the next LoadData takes the read branch.
			PlayerPrefs.Save();
		} else {
			currentSkinID = PlayerPrefs.GetInt ("Skin ID");

			CaptainUnlocked = PlayerPrefs.GetInt("Captain Unlocked");
			FlashUnlocked = PlayerPrefs.GetInt("Flash Unlocked");
			NinjaUnlocked = PlayerPrefs.GetInt("Ninja Unlocked");
			HammerUnlocked = PlayerPrefs.GetInt("Hammer Unlocked");
			PoliceUnlocked = PlayerPrefs.GetInt("Police Unlocked");
			NinjaLadyUnlocked = PlayerPrefs.GetInt("NinjaLady Unlocked");
			SuperKidUnlocked = PlayerPrefs.GetInt("SuperKid Unlocked");
			FarmerUnlocked = PlayerPrefs.GetInt("Farmer Unlocked");
			SantaClausUnlocked = PlayerPrefs.GetInt("SantaClaus Unlocked");

			//Add Coin More Button
			addCoinMoreButton = PlayerPrefs.GetInt("Add Coin More Button");
		}

	}

	/// <summary>
	/// Callers change the static fields first and then call this to persist them.
	/// </summary>
	public static void SaveData() {

		PlayerPrefs.SetInt("Skin ID", currentSkinID);

		//Method skin Unlocked
		PlayerPrefs.SetInt("Captain Unlocked", CaptainUnlocked);
		PlayerPrefs.SetInt("Flash Unlocked", FlashUnlocked);
		PlayerPrefs.SetInt("Ninja Unlocked", NinjaUnlocked);
		PlayerPrefs.SetInt("Hammer Unlocked", HammerUnlocked);
		PlayerPrefs.SetInt("Police Unlocked", PoliceUnlocked);
		PlayerPrefs.SetInt("NinjaLady Unlocked", NinjaLadyUnlocked);
		PlayerPrefs.SetInt("SuperKid Unlocked", SuperKidUnlocked);
		PlayerPrefs.SetInt("Farmer Unlocked", FarmerUnlocked);
		PlayerPrefs.SetInt("SantaClaus Unlocked", SantaClausUnlocked);


		PlayerPrefs.SetInt("Add Coin More Button", addCoinMoreButton);

		PlayerPrefs.Save();
	}
}
