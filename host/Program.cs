// The start: `dotnet run --project host -- SCENE` builds SCENE and reads commands from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each flag takes the next argument as its value, and any other argument is taken as the
	/// scene, so with several the last one wins. Without a scene it prints the usage and returns 2.
	/// Otherwise it builds the scene and runs one command per standard-input line until input ends
	/// or a quit, then returns 0.
	/// </summary>
	public static int Main(string[] args)
	{
		string scene = null;
		for (int i = 0; i < args.Length; i++) {
			string a = args[i];
			if (a == "--size") {
				// A value of 800x600 gives width 800 and height 600.
				string[] wh = args[++i].Split('x');
				Screen.width = int.Parse(wh[0]);
				Screen.height = int.Parse(wh[1]);
			}
			else if (a == "--prefs") PlayerPrefs.PrefsPath = args[++i];
			else if (a == "--platform") Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[++i]);
			else if (a == "--net") Application.internetReachability = (NetworkReachability)Enum.Parse(typeof(NetworkReachability), args[++i]);
			else if (a == "--ping-host") Ping.PingHost = args[++i];
			else if (a == "--seed") UnityEngine.Random.InitState(int.Parse(args[++i]));
			else scene = a;
		}
		if (scene == null) {
			Console.Error.WriteLine("usage: host [--size WxH] [--prefs FILE] [--platform NAME] [--net NAME] [--ping-host HOST] [--seed N] SCENE");
			return 2;
		}
		// The scene is built before any command is read, so the first command already sees its
		// objects.
		Start(scene);
		string line;
		while ((line = Console.ReadLine()) != null)
			if (!Run(line, Console.Out)) break;
		return 0;
	}

	/// <summary>A new program run: engine state reset, prefs read, the first scene built.</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(scene);
	}

	/// <summary>
	/// Frames run one after another, and a count of zero or less runs none.
	/// </summary>
	public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

	/// <summary>
	/// Both numbers parse with the invariant culture, so the decimal mark is always a dot. The y is
	/// flipped against Screen.height, so command y counts down from the top: with a height of 600,
	/// (10, 50) becomes (10, 550).
	/// </summary>
	static Vector2 Screenpoint(string x, string y)
	{
		return new Vector2(float.Parse(x, CultureInfo.InvariantCulture), Screen.height - float.Parse(y, CultureInfo.InvariantCulture));
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line, TextWriter o)
	{
		// At most four words are kept, and the fourth holds the rest of the line. So "type 10 20
		// hello world" types "hello world", and a trigger's second name may contain spaces.
		string[] w = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0]) {
			case "frames": Frames(int.Parse(w[1])); break;
			// Key names are parsed ignoring case, and each input command then runs one frame.
			case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); Frames(1); break;
			case "click": Input.Click(Screenpoint(w[1], w[2])); Frames(1); break;
			case "type": GUI.Type(new Vector2(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)), w.Length > 3 ? w[3] : ""); Frames(1); break;
			case "swipe":
				// The line is split again in full because a swipe needs five words. The touch
				// starts, moves and ends at the second point, one frame each, so a swipe spends
				// three frames.
				string[] s = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Input.AddTouch(Screenpoint(s[1], s[2]), TouchPhase.Began); Frames(1);
				Input.AddTouch(Screenpoint(s[3], s[4]), TouchPhase.Moved); Frames(1);
				Input.AddTouch(Screenpoint(s[3], s[4]), TouchPhase.Ended); Frames(1);
				break;
			// Only the x of acceleration is set, and no frame runs. The value stays until the next
			// tilt.
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), 0, 0); break;
			case "trigger": Touch(w[1], string.Join(" ", w, 2, w.Length - 2), "OnTriggerEnter", o); break;
			case "leave": Touch(w[1], string.Join(" ", w, 2, w.Length - 2), "OnTriggerExit", o); break;
			case "platform": Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), w[1]); break;
			case "show": Show(o); break;
			// Each stored value is printed without its first two characters.
			case "prefs": foreach (var p in PlayerPrefs.All) o.WriteLine(p.Key + " = " + p.Value.Substring(2)); break;
			case "where":
				// The name is the rest of the line, so it may contain spaces or be a path.
				string name = string.Join(" ", w, 1, w.Length - 1);
				GameObject go = Find(name);
				if (go == null) o.WriteLine(name + ": not found");
				else o.WriteLine(name + ": position " + go.transform.position + " rotation " + go.transform.eulerAngles + " active " + go.activeInHierarchy);
				break;
			case "quit": return false;
			default: o.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	/// <summary>An active object by name, or by path from a root ("Road_I_1/loadMapObj").</summary>
	public static GameObject Find(string path)
	{
		// Only the first slash splits, so the remainder may itself be a deeper path for
		// Transform.Find.
		string[] parts = path.Split('/', 2);
		GameObject go = GameObject.Find(parts[0]);
		if (go == null || parts.Length == 1) return go;
		Transform t = go.transform.Find(parts[1]);
		return t == null || !t.gameObject.activeInHierarchy ? null : t.gameObject;
	}

	/// <summary>A and B touch (or part): each gets the message with the other's collider, and so do A's colliding children.</summary>
	public static void Touch(string a, string b, string message, TextWriter o)
	{
		GameObject ga = Find(a), gb = Find(b);
		if (ga == null || gb == null) { o.WriteLine((ga == null ? a : b) + ": not found"); return; }
		// An object without a collider gets a BoxCollider here. It stays there, so later raycasts
		// can hit it too.
		Collider ca = ga.GetComponent<Collider>() ?? ga.AddComponent<BoxCollider>();
		Collider cb = gb.GetComponent<Collider>() ?? gb.AddComponent<BoxCollider>();
		// A gets B's collider first, then each direct child of A that has a collider, and then B
		// gets A's.
		Engine.Trigger(ga, message, cb);
		foreach (Transform child in ga.transform)
			if (child.GetComponent<Collider>() != null) Engine.Trigger(child.gameObject, message, cb);
		Engine.Trigger(gb, message, ca);
	}

	public static void Show(TextWriter o)
	{
		o.WriteLine("scene: " + Application.loadedLevelName);
		foreach (string d in GUI.Drawn) o.WriteLine(d);
		foreach (GameObject go in Engine.All()) {
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && go.activeInHierarchy) o.WriteLine("guitext " + go.name + " \"" + text.text + "\"");
		}
		foreach (string asked in ServiceLog.Asked) o.WriteLine("service: " + asked);
	}
}
