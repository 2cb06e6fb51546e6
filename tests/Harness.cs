using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the program on a scene as the start does, with fresh prefs, and runs start commands.</summary>
public class Run
{
	readonly StringWriter output = new StringWriter();

	public Run(string scene, string prefs = null)
	{
		PlayerPrefs.PrefsPath = Path.GetTempFileName();
		File.WriteAllText(PlayerPrefs.PrefsPath, prefs ?? "");
		ServiceLog.Asked.Clear();
		Application.platform = RuntimePlatform.WindowsPlayer;
		UnityEngine.Random.InitState(1);
		Engine.Output = line => output.WriteLine(line);
		Program.Start(scene);
	}

	/// <summary>Runs start commands; returns what they printed.</summary>
	public string Do(params string[] commands)
	{
		StringWriter o = new StringWriter();
		foreach (string c in commands) Program.Run(c, o);
		return o.ToString();
	}

	/// <summary>What the last frame drew, the GUIText texts, the scene and the services asked.</summary>
	public string Show() { return Do("show"); }

	/// <summary>Everything the engine printed so far (logs, loads, URLs, Quit).</summary>
	public string Printed { get { return output.ToString(); } }
}
