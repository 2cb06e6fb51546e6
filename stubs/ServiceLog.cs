// Stand-in support: what the service stand-ins (ads, sign-in, leaderboard) were asked, for the start's `show`.
using System.Collections.Generic;

public static class ServiceLog
{
	public static readonly List<string> Asked = new List<string>();

	public static void Record(string what) { Asked.Add(what); }
}
