// Stand-in for the engine's platform services: time, input, screen, application, player preferences,
// resources, logs and ping. Input comes from the start; settings come from the start's options.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { time = 0; deltaTime = 0; frameCount = 0; }
		/// <summary>
		/// Every frame advances game time by exactly 1/60 s here, so 60 frames are one second.
		/// Unity measures the real time between frames.
		/// </summary>
		internal static void Advance() { deltaTime = 1f / 60; time += deltaTime; frameCount++; }
	}

	public enum KeyCode { None, A, D, Q, Space, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static Vector3? nextClick;
		static bool mouseDown, mouseHeld;
		static readonly List<Touch> nextTouches = new List<Touch>();
		static Touch[] frameTouches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; set; }
		public static bool compensateSensors { get; set; }
		public static Touch[] touches { get { return frameTouches; } }
		public static int touchCount { get { return frameTouches.Length; } }

		/// <summary>Presses a key for the next frame.</summary>
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }
		/// <summary>A click at a screen point (engine coordinates: origin bottom-left) in the next frame.</summary>
		public static void Click(Vector3 screenPoint) { nextClick = screenPoint; }
		/// <summary>A touch in the next frame (engine coordinates).</summary>
		public static void AddTouch(Vector2 position, TouchPhase phase) { nextTouches.Add(new Touch { position = position, phase = phase }); }

		internal static void Reset()
		{
			nextKeys.Clear(); keys.Clear(); nextTouches.Clear(); frameTouches = new Touch[0]; axes.Clear();
			nextClick = null; mouseDown = mouseHeld = false; acceleration = Vector3.zero; mousePosition = Vector3.zero;
		}

		internal static void BeginFrame()
		{
			keys.Clear();
			keys.UnionWith(nextKeys);
			nextKeys.Clear();
			mouseDown = mouseHeld = nextClick.HasValue;
			if (nextClick.HasValue) mousePosition = nextClick.Value;
			GUI.click = nextClick.HasValue ? new Vector2(nextClick.Value.x, Screen.height - nextClick.Value.y) : (Vector2?)null;
			nextClick = null;
			frameTouches = nextTouches.ToArray();
			nextTouches.Clear();
		}

		internal static void EndFrame() { keys.Clear(); mouseDown = mouseHeld = false; }

		/// <summary>
		/// A pressed key stays down only for the one frame after PressKey, so GetKey and GetKeyDown
		/// give the same answer. In Unity, GetKey stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>Holds an axis ("Mouse X", "Mouse Y") at a value until it is set again.</summary>
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 800;
		public static bool fullScreen;
		public static int sleepTimeout;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; }

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps from 0 to 1 here. Unity also reports the loading progress in between.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
	}

	public static class Application
	{
		/// <summary>Settings: a desktop player with no network, unless the start says otherwise.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static ThreadPriority backgroundLoadingPriority;
		public static string loadedLevelName { get { return Engine.LoadedLevel; } }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLevel = name;
			return Engine.pendingOperation = new AsyncOperation();
		}
		/// <summary>
		/// Neither method opens a page or ends the program here; each only writes a line to the
		/// output.
		/// </summary>
		public static void OpenURL(string url) { Engine.Output("open URL: " + url); }
		public static void Quit() { Engine.Output("quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Output("log: " + message); }
		public static void LogWarning(object message) { Engine.Output("warning: " + message); }
		public static void LogError(object message) { Engine.Output("error: " + message); }
	}

	/// <summary>Kept in the file that the setting PrefsPath names: read at start, written by Save.</summary>
	public static class PlayerPrefs
	{
		public static string PrefsPath = Path.Combine(Path.GetTempPath(), "game-playerprefs.txt");
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static IDictionary<string, string> All { get { return values; } }

		internal static void Load()
		{
			values = new Dictionary<string, string>();
			if (!File.Exists(PrefsPath)) return;
			foreach (string line in File.ReadAllLines(PrefsPath)) {
				int n = line.IndexOf('=');
				if (n > 0) values[line.Substring(0, n)] = line.Substring(n + 1);
			}
		}

		public static void Save() { File.WriteAllLines(PrefsPath, values.Select(v => v.Key + "=" + v.Value)); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void SetInt(string key, int value) { values[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { values[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = "s:" + value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v.StartsWith("i:") ? int.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v.StartsWith("f:") ? float.Parse(v.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return values.TryGetValue(key, out v) && v.StartsWith("s:") ? v.Substring(2) : defaultValue;
		}
	}

	/// <summary>Loads by name from the Resources folders that ship beside the program.</summary>
	public static class Resources
	{
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) {
				string ext = Path.GetExtension(file).ToLowerInvariant();
				Object asset = null;
				if (ext == ".png") {
					byte[] head = new byte[24];
					using (FileStream s = File.OpenRead(file)) s.Read(head, 0, 24);
					// Only the width and height are read from the PNG header, so the texture
					// carries no pixels. Unity loads the image itself.
					asset = new Texture2D(BigEndian(head, 16), BigEndian(head, 20));
				} else if (ext == ".txt" || ext == ".bytes" || ext == ".ini") {
					asset = new TextAsset { text = File.ReadAllText(file) };
				} else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") {
					asset = new AudioClip();
				}
				if (asset != null && type.IsInstanceOfType(asset)) { asset.name = Path.GetFileName(path); return asset; }
			}
			return null;
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }
	}

	/// <summary>Pings the host that the setting PingHost names, never the address the code gives.</summary>
	public sealed class Ping
	{
		public static string PingHost = "127.0.0.1";
		readonly System.Threading.Tasks.Task<System.Net.NetworkInformation.PingReply> reply;

		public Ping(string address)
		{
			reply = new System.Net.NetworkInformation.Ping().SendPingAsync(PingHost, 1000);
		}
		public bool isDone { get { return reply.IsCompleted; } }
		public int time
		{
			get
			{
				if (!reply.IsCompleted || reply.IsFaulted) return -1;
				return reply.Result.Status == System.Net.NetworkInformation.IPStatus.Success ? (int)reply.Result.RoundtripTime : -1;
			}
		}
	}
}
