// Stand-in for the Google Play games manager: leaderboards (GooglePlayManager).
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	/// <summary>
	/// Records the request only; no score reaches Google Play.
	/// </summary>
	public void submitScoreById(string leaderboardId, long score)
	{
		ServiceLog.Record("Google Play: submit score " + score + " to " + leaderboardId + Status());
	}

	public void showLeaderBoardById(string leaderboardId)
	{
		ServiceLog.Record("Google Play: show leaderboard " + leaderboardId + Status());
	}

	public void ShowLeaderBoardsUI()
	{
		ServiceLog.Record("Google Play: show leaderboards" + Status());
	}

	private static string Status()
	{
		return GooglePlayConnection.instance.IsConnected ? string.Empty : " (not connected)";
	}
}
