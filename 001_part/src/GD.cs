/*
 * Keeps run score, coins and the pause and game-over flags as statics. UpdateYourNewMark raises
 * the best score and best coin count, reports a new best score to the leaderboard through Social,
 * and saves through PlayerPrefs. Load reads the values back, using the current ones as defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class GD
{
	[NonSerialized] public static int nCurrMarks;
	[NonSerialized] public static int nBestMarks;
	[NonSerialized] public static int nBestCoin;
	
	[NonSerialized] public static int nRprtMarks;
	
	[NonSerialized] public static int nEnergy;
	[NonSerialized] public static int nCoin;
	[NonSerialized] public static int nPoint;
	
	[NonSerialized] public static string log = "log";
	[NonSerialized] public static bool bPause;
	[NonSerialized] public static bool bGameOver;
	
	public static void ReportMarks ()
	{
		// The callback ignores whether the report succeeded.
		Social.ReportScore(nBestMarks, MD.LeaderBoardCategory, success => {});
	}
	
	public static void ShowGameCenter ()
	{
		Social.ShowLeaderboardUI();
	}
	
	public static void UpdateYourNewMark ()
	{
		if (nCurrMarks > nBestMarks) {
			nBestMarks = nCurrMarks;
			ReportMarks();
		}
		if (nCoin > nBestCoin) nBestCoin = nCoin;
		
		Save();
	}
	
	public static void Load ()
	{
		nCurrMarks  = PlayerPrefs.GetInt("yourMarks", nCurrMarks);
		nBestMarks = PlayerPrefs.GetInt("bestMarks", nBestMarks);
		nBestCoin = PlayerPrefs.GetInt("bestCoin", nBestCoin);
	}
	
	public static void Save ()
	{
		PlayerPrefs.SetInt("yourMarks", nCurrMarks);
		PlayerPrefs.SetInt("bestMarks", nBestMarks);
		PlayerPrefs.SetInt("bestCoin", nBestCoin);
		PlayerPrefs.Save();
	}
	
	public static int GetRank ()
	{
		// Ranks the run against the best score: with best 1000, 750 gives 2 and 300 gives 0; with
		// best 0, any non-negative score gives 3.
		if (nCurrMarks >= nBestMarks) return 3;
		if (nCurrMarks >= nBestMarks*0.7f) return 2;
		if (nCurrMarks >= nBestMarks*0.4f) return 1;
		return 0;
	}
}
