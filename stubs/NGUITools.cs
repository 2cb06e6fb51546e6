// Stand-in for the UI kit's helper functions (NGUITools).
public static class NGUITools
{
	// A random int from min to max, both included.
	public static int RandomRange(int min, int max)
	{
		if (min >= max) return min;
		return UnityEngine.Random.Range(min, max + 1);
	}
}
