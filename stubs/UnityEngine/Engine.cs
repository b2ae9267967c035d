// Stand-in for the Unity engine's runtime: scenes, the frame loop, coroutines and Invoke, time, input,
// PlayerPrefs and the log. The host registers the scenes and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float fixedStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string pendingLevel;
		static float fixedTimeLeft;
		static int frameCount;

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Destroys the scene's objects and builds the named scene; Awake and OnEnable follow once all of it is built.</summary>
		public static void LoadLevel(string name)
		{
			pendingLevel = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Physics.overlaps.Clear();
			Application.loadedLevelName = name;
			loading = true;
			try { scenes[name](); } finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		/// <summary>Objects in the scene, prefabs left out, in the order they were made.</summary>
		public static List<GameObject> Scene() { return objects.FindAll(go => go.activeInHierarchy); }

		/// <summary>Runs one frame; true when it ends by loading a scene.</summary>
		public static bool Frame(float dt)
		{
			frameCount++;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live(false))
				if (!b.started && b.enabled_ && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			fixedTimeLeft += dt * Time.timeScale;
			while (fixedTimeLeft >= fixedStep - 1e-5f) {
				fixedTimeLeft -= fixedStep;
				Time.deltaTime = fixedStep;
				Time.fixedTime += fixedStep;
				Broadcast("FixedUpdate");
				Physics.Step(fixedStep);
			}
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Broadcast("Update");
			foreach (GameObject go in Scene())
				foreach (NavMeshAgent agent in go.GetComponents<NavMeshAgent>()) agent.Walk(Time.deltaTime);
			foreach (Coroutine c in coroutines.ToArray())
				if (c.frame < frameCount && Time.time >= c.resumeAt && !c.done) Step(c);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (Invocation i in invokes.ToArray())
				if (i.time <= Time.time && invokes.Remove(i) && !i.owner.destroyed) Call(i.owner, i.method);
			Broadcast("LateUpdate");
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time && destroys.Remove(d)) DestroyNow(d.Key);
			Input.EndFrame();
			if (pendingLevel == null) return false;
			LoadLevel(pendingLevel);
			return true;
		}

		static List<MonoBehaviour> Live(bool startedOnly)
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in Scene())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((Behaviour)c).enabled_ && (!startedOnly || ((Behaviour)c).started)) live.Add((MonoBehaviour)c);
			return live;
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour b in Live(true))
				if (b.enabled_ && b.gameObject.activeInHierarchy) Call(b, method);
		}

		/// <summary>Sends a message to the enabled behaviours of an active object.</summary>
		internal static void Send(GameObject go, string method, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && ((Behaviour)c).enabled_) Call((MonoBehaviour)c, method, arg);
		}

		/// <summary>Calls a method by name, private ones too; a coroutine method is started as one.</summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m;
			string key = b.GetType().FullName + "." + name + "/" + args.Length;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters().Length == args.Length) m = candidate;
				methods[key] = m;
			}
			if (m == null) return;
			try {
				object result = m.Invoke(b, args);
				if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			} catch (TargetInvocationException e) {
				// Logged as Unity does, and the frame goes on.
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Step(Coroutine c)
		{
			c.frame = frameCount;
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogError(e);
				more = false;
			}
			c.done = !more;
			// Only WaitForSeconds delays a resume. Any other yielded value, including a nested
			// IEnumerator or Coroutine, resumes the next frame, whereas Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds wait = more ? c.routine.Current as WaitForSeconds : null;
			c.resumeAt = wait != null ? Time.time + wait.seconds : 0;
		}

		/// <summary>Awake once, then OnEnable, for the behaviours of an object that is now active, and of its children.</summary>
		internal static void Awaken(GameObject go)
		{
			if (loading || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || !(b is MonoBehaviour) || b.destroyed) continue;
				if (!b.awoken) {
					b.awoken = true;
					Call((MonoBehaviour)b, "Awake");
				}
				if (b.enabled_ && !b.live && go.activeInHierarchy) {
					b.live = true;
					Call((MonoBehaviour)b, "OnEnable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Awaken(child.gameObject);
		}

		/// <summary>OnDisable for an object about to go inactive, and its children; their coroutines stop.</summary>
		internal static void Disable(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				coroutines.RemoveAll(r => r.owner == (object)c);
				if (b != null && b.live) {
					b.live = false;
					Call((MonoBehaviour)b, "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) Disable(child.gameObject);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject go = o as GameObject;
			Component component = o as Component;
			if (go != null) {
				Disable(go);
				go.transform.parent = null;
				MarkDestroyed(go);
			} else if (component != null) {
				Behaviour b = component as Behaviour;
				if (b != null && b.live) {
					b.live = false;
					Call((MonoBehaviour)b, "OnDisable");
				}
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			} else {
				o.destroyed = true;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
				coroutines.RemoveAll(r => r.owner == (object)c);
				invokes.RemoveAll(i => i.owner == (object)c);
			}
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>Loads the registered scene of that name at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
	}

	public static class Screen
	{
		/// <summary>
		/// The host sets the screen size here; in Unity both values are read-only and come from the
		/// display.
		/// </summary>
		public static int width { get; set; }
		public static int height { get; set; }
	}

	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 position, reported;
			public bool began, released;
		}

		static List<Finger> fingers = new List<Finger>();
		static Touch[] touches = new Touch[0];
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>(), keysPending = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// What the host feeds: a finger goes down, moves and lifts; a key comes up.
		public static void TouchDown(int fingerId, Vector2 position) { fingers.Add(new Finger { id = fingerId, position = position, reported = position }); }
		public static void TouchMove(int fingerId, Vector2 position) { foreach (Finger f in fingers) if (f.id == fingerId) f.position = position; }
		public static void TouchUp(int fingerId) { foreach (Finger f in fingers) if (f.id == fingerId) f.released = true; }
		public static void KeyUp(KeyCode key) { keysPending.Add(key); }

		internal static void BeginFrame()
		{
			keysUp = keysPending;
			keysPending = new HashSet<KeyCode>();
			touches = new Touch[fingers.Count];
			for (int i = 0; i < fingers.Count; i++) {
				Finger f = fingers[i];
				TouchPhase phase = !f.began ? TouchPhase.Began : f.released ? TouchPhase.Ended : f.position != f.reported ? TouchPhase.Moved : TouchPhase.Stationary;
				f.began = true;
				f.reported = f.position;
				// tapCount is always 1 in this stub, unlike Unity, which counts quick repeated
				// taps.
				touches[i] = new Touch { fingerId = f.id, position = f.position, phase = phase, tapCount = 1 };
			}
		}

		internal static void EndFrame()
		{
			for (int i = 0; i < touches.Length; i++)
				if (touches[i].phase == TouchPhase.Ended) fingers.RemoveAll(f => f.id == touches[i].fingerId);
		}
	}

	/// <summary>Kept in the file the host names, so what is saved lasts to the next run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
		}

		public static int GetInt(string key) { string v; int i; return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : 0; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static string GetString(string key) { string v; return values.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			// Until Open names a file, Save keeps nothing, whereas Unity always writes to its
			// platform store.
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}
}
