// Stand-in for the engine's leaderboard front end (UnityEngine.Social), with no signed-in user.
using System;

namespace UnityEngine
{
	public static class Social
	{
		// Nobody is signed in, so the report fails: the callback gets false.
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ServiceLog.Record("Leaderboard: report score " + score + " to " + board + " (not signed in)");
			if (callback != null) callback(false);
		}

		public static void ShowLeaderboardUI()
		{
			ServiceLog.Record("Leaderboard: show leaderboards (not signed in)");
		}
	}
}
