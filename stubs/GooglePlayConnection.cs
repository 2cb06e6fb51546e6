// Stand-in for the Google Play sign-in connection (GooglePlayConnection).
public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	// Not connected until the game asks to connect.
	public bool IsConnected { get; private set; }

	public void connect()
	{
		IsConnected = true;
		ServiceLog.Record("Google Play: connect");
	}
}
