// Stand-in for the engine's player loop: the scene's objects, frames, messages, coroutines, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>What the start drives: it builds scenes, runs frames and reads what the engine did.</summary>
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static bool building;
		internal static string pendingLevel;
		internal static AsyncOperation pendingOperation;

		/// <summary>Where the engine's lines go (logs, scene loads, URLs, Quit).</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Builds the named scene's objects; false when the scene is unknown. Set by the start.</summary>
		public static Func<string, bool> SceneBuilder = name => false;

		public static string LoadedLevel { get; private set; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray()) if (go.InScene) yield return go;
		}

		/// <summary>Every live object, prefabs included (for the start's scene builders).</summary>
		public static List<GameObject> Every() { return new List<GameObject>(objects); }

		/// <summary>Every live object of the scene, prefabs left out.</summary>
		public static List<GameObject> All() { return new List<GameObject>(SceneObjects()); }

		/// <summary>Forgets every object and all engine state (a new program run).</summary>
		public static void Reset()
		{
			objects = new List<GameObject>();
			toDestroy.Clear();
			pendingLevel = null;
			pendingOperation = null;
			LoadedLevel = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Load();
			AudioListener.volume = 1;
		}

		/// <summary>Builds a scene through SceneBuilder: objects made while it runs wake up together at its end.</summary>
		public static bool LoadScene(string name)
		{
			foreach (GameObject go in SceneObjects())
				if (!go.keep && go.transform.parent == null) DestroyNow(go);
			LoadedLevel = name;
			Output("scene loaded: " + name);
			building = true;
			bool known;
			try { known = SceneBuilder(name); }
			finally { building = false; }
			if (!known) Output("scene " + name + " has no scripts of this project: it loads empty");
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null) AwakeHierarchy(go);
			return known;
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (building || !go.InScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) AwakeOne(c);
			foreach (Transform child in go.transform) AwakeHierarchy(child.gameObject);
		}

		internal static void AwakeOne(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (building || mb == null || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake", null, false);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && !c.destroyed) list.Add((MonoBehaviour)c);
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.InScene && mb.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, OnRenderImage, then destruction and scene loads.</summary>
		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			GUI.BeginFrame();
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.awoken) AwakeOne(mb);
				if (Live(mb) && mb.enabled && !mb.started) { mb.started = true; Call(mb, "Start", null, false); }
			}
			// Unlike Unity, which calls FixedUpdate on a fixed timestep (zero, one or several
			// times a frame), this stub calls it exactly once per frame, just before Update.
			foreach (string message in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour mb in Behaviours())
					if (Live(mb) && mb.enabled && mb.started) Call(mb, message, null, false);
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb)) StepRoutines(mb);
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && mb.started) Call(mb, "LateUpdate", null, false);
			foreach (EventType pass in new[] { EventType.Layout, EventType.Repaint }) {
				Event.current.type = pass;
				foreach (MonoBehaviour mb in Behaviours())
					if (Live(mb) && mb.enabled && mb.started && (mb.useGUILayout || pass == EventType.Repaint)) Call(mb, "OnGUI", null, false);
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (Live(mb) && mb.enabled && mb.started && mb.GetComponent<Camera>() != null)
					Call(mb, "OnRenderImage", new object[] { new RenderTexture(), new RenderTexture() }, false);
			Input.EndFrame();
			EndOfFrame();
		}

		static void EndOfFrame()
		{
			foreach (KeyValuePair<Object, float> d in toDestroy.ToArray())
				if (d.Value <= Time.time) { toDestroy.Remove(d); DestroyNow(d.Key); }
			if (pendingLevel != null) {
				string level = pendingLevel;
				AsyncOperation op = pendingOperation;
				pendingLevel = null;
				pendingOperation = null;
				LoadScene(level);
				if (op != null) op.isDone = true;
			}
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform) DestroyNow(child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			// Unity refuses to destroy a Transform and logs an error, but this stub instead marks
			// the Transform as destroyed and leaves it in the component list.
			if (comp != null && !(comp is Transform)) { comp.destroyed = true; comp.gameObject.components.Remove(comp); }
			else obj.destroyed = true;
		}

		// ---- messages ----

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		static MethodInfo Find(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type s = t; s != null && m == null; s = s.BaseType)
				foreach (MethodInfo c in s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (c.Name == name && c.GetParameters().Length <= 2) { m = c; break; }
			methods[key] = m;
			return m;
		}

		/// <summary>Calls a message on one behaviour; true when it has a method of that name.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(mb.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args;
			if (ps.Length == 2 && arg is object[]) args = (object[])arg;
			else if (ps.Length == 0) args = new object[0];
			else if (ps.Length == 1) args = new object[] { hasArg ? Convert(arg, ps[0].ParameterType) : Default(ps[0].ParameterType) };
			else return false;
			object result;
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
			if (result is IEnumerator) StartRoutine(mb, (IEnumerator)result);
			return true;
		}

		static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }
		static object Convert(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v ?? Default(t);
			return System.Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Send(GameObject go, string name, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Call((MonoBehaviour)c, name, arg, hasArg);
			if (!received) Debug.Log("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		/// <summary>Delivers a trigger message (OnTriggerEnter, OnTriggerExit) to every behaviour of an active object.</summary>
		public static void Trigger(GameObject target, string message, Collider other)
		{
			if (!target.activeInHierarchy) return;
			// Unity also sends trigger messages to disabled behaviours, but this stub skips them,
			// so a disabled script never receives OnTriggerEnter or OnTriggerExit here.
			foreach (Component c in target.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && ((MonoBehaviour)c).enabled) Call((MonoBehaviour)c, message, other, true);
		}

		// ---- coroutines ----

		internal class Routine
		{
			internal IEnumerator body;
			internal float waitUntil;
			internal Routine waitFor;
			internal bool done;
		}

		internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator body)
		{
			Routine r = new Routine { body = body };
			mb.routines.Add(r);
			Advance(mb, r);
			return new Coroutine { routine = r };
		}

		internal static IEnumerator Later(MonoBehaviour mb, string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(mb, methodName, null, false);
		}

		static void Advance(MonoBehaviour mb, Routine r)
		{
			if (!r.body.MoveNext()) { r.done = true; mb.routines.Remove(r); return; }
			object y = r.body.Current;
			if (y is WaitForSeconds) r.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is Coroutine) r.waitFor = ((Coroutine)y).routine;
		}

		static void StepRoutines(MonoBehaviour mb)
		{
			foreach (Routine r in mb.routines.ToArray()) {
				if (r.done || !mb.routines.Contains(r)) continue;
				if (r.waitFor != null && !r.waitFor.done) continue;
				if (r.waitUntil > Time.time) continue;
				r.waitFor = null;
				r.waitUntil = 0;
				Advance(mb, r);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CopyTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			AwakeHierarchy(copy);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObjectRef = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) continue;
					object v = f.GetValue(from);
					object mapped;
					if (v != null && map.TryGetValue(v, out mapped)) v = mapped;
					else if (v is Material) v = new Material((Material)v);
					f.SetValue(to, v);
				}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}
	}
}
