// Stand-in for the ad/sign-in plugin's singleton base (SA_Singleton<T>).
public abstract class SA_Singleton<T> where T : SA_Singleton<T>, new()
{
	private static T s_instance;

	// Made on first use, then the same one every time.
	public static T instance
	{
		get
		{
			if (s_instance == null) s_instance = new T();
			return s_instance;
		}
	}

	public static T Instance { get { return instance; } }
}
