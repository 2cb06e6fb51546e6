/*
 * Loads the mdItemInfo config once and holds the leaderboard category that GD reports to.
 */
using System;
using UnityEngine;

[Serializable]
public class MD
{
	[NonSerialized] private static ConfigFile m_cfg;
	[NonSerialized] public static string LeaderBoardCategory = "YOUR_LEADERBOARD_ID";
	
	public static void Init ()
	{
		if (m_cfg != null) return;
		m_cfg = ConfigFile.Create("mdItemInfo");
	}
}
