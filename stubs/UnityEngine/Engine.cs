// Stand-in for the Unity engine, not the engine itself: the frame loop the host drives, time, input, logging, settings and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public static bool quitRequested;
		internal static readonly List<GameObject> objects = new ();
		internal static readonly List<Routine> routines = new ();
		internal static bool building;
		internal static readonly List<Component> queue = new ();
		internal static Scene scene;
		internal static int? pending;
		static readonly List<(float due, Object owner, Action act)> timers = new ();
		static readonly Dictionary<int, (string name, Action build)> scenes = new ();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new ();
		static HashSet<(Collider, Collider)> touching = new ();
		static double clock, unscaledClock;

		public static void RegisterScene (int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

		// Loads a scene at once, for the host's first scene.
		public static void Load (int buildIndex)
		{
			pending = null;
			Request (buildIndex);
			LoadPending ();
		}

		public static void Frame ()
		{
			Time.frameCount++;
			// Each frame counts as a fixed 1/60 s scaled by timeScale, while Unity measures the
			// real time of the frame.
			Time.deltaTime = Time.timeScale / 60;
			clock += Time.deltaTime;
			unscaledClock += 1.0 / 60;
			Time.time = (float) clock;
			Time.unscaledTime = (float) unscaledClock;
			foreach (var m in Live ())
				if (m.live && !m.started) {
					m.started = true;
					Send (m, "Start");
				}
			if (Time.timeScale > 0) {
				// FixedUpdate and trigger checks run once per frame here, while Unity runs its
				// fixed step zero or more times a frame, by default every 0.02 s of game time.
				Each ("FixedUpdate");
				Triggers ();
			}
			// No LateUpdate is sent, while Unity calls it after Update every frame.
			Each ("Update");
			foreach (var t in timers.ToArray ())
				if (Reached (t.due, Time.time)) {
					timers.Remove (t);
					if (t.owner != null)
						t.act ();
				}
			foreach (var r in routines.ToArray ())
				if (!r.done && r.Due (false))
					r.Step ();
			foreach (var r in routines.ToArray ())
				if (!r.done && r.Due (true))
					r.Step ();
			LoadPending ();
			Input.EndFrame ();
		}

		// Destroys every object, kept ones too, for a fresh start; scene registrations stay.
		public static void Reset ()
		{
			Kill (objects.FindAll (o => o.tr.up == null));
			routines.Clear ();
			timers.Clear ();
			queue.Clear ();
			touching.Clear ();
			pending = null;
			building = quitRequested = false;
			scene = default;
			clock = unscaledClock = 0;
			Time.time = Time.deltaTime = Time.unscaledTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Input.Reset ();
			PlayerPrefs.prefs.Clear ();
		}

		internal static void Request (int index)
		{
			if (scenes.ContainsKey (index))
				pending = index;
			else
				Debug.LogError ("Scene " + index + " is not registered.");
		}

		internal static void Request (string name)
		{
			foreach (var s in scenes)
				if (s.Value.name == name) {
					pending = s.Key;
					return;
				}
			Debug.LogError ("Scene '" + name + "' is not registered.");
		}

		// Destroys the objects not kept, then builds the scene; its components wake up after the builder.
		static void LoadPending ()
		{
			if (pending == null)
				return;
			int i = pending.Value;
			pending = null;
			Kill (objects.FindAll (o => o.tr.up == null && !o.kept));
			scene = new Scene { name = scenes[i].name, buildIndex = i };
			building = true;
			try {
				scenes[i].build ();
			} finally {
				building = false;
			}
			var q = queue.ToArray ();
			queue.Clear ();
			foreach (var c in q) {
				c.queued = false;
				Activate (c);
			}
		}

		internal static void Added (Component c)
		{
			if (building) {
				c.queued = true;
				queue.Add (c);
			} else
				Activate (c);
		}

		// Awake the first time the component is on an active object, then OnEnable if enabled.
		internal static void Activate (Component c)
		{
			if (c.destroyed || c.queued || !c.go.activeInHierarchy)
				return;
			if (!c.awoken) {
				c.awoken = true;
				Send (c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.live && !c.destroyed && c.go.activeInHierarchy) {
				c.live = true;
				Send (c, "OnEnable");
			}
		}

		internal static void Deactivate (Component c, bool stopRoutines)
		{
			if (c.live) {
				c.live = false;
				Send (c, "OnDisable");
			}
			if (stopRoutines) {
				foreach (var r in routines)
					if (ReferenceEquals (r.owner, c))
						r.done = true;
				routines.RemoveAll (r => r.done);
			}
		}

		// Sends activation messages down the part of the hierarchy whose state changed.
		internal static void Cascade (GameObject root, bool on)
		{
			var list = new List<GameObject> ();
			root.Each (false, list);
			foreach (var g in list)
				foreach (var c in g.components.ToArray ())
					if (on)
						Activate (c);
					else if (!g.activeInHierarchy)
						Deactivate (c, true);
		}

		/// <summary>
		/// Destroyed components get OnDisable but no OnDestroy, which Unity sends.
		/// </summary>
		internal static void Kill (List<GameObject> roots)
		{
			var all = new List<GameObject> ();
			foreach (var g in roots)
				g.Each (true, all);
			foreach (var g in all)
				foreach (var c in g.components.ToArray ())
					Deactivate (c, true);
			foreach (var g in all) {
				g.destroyed = true;
				foreach (var c in g.components)
					c.destroyed = true;
			}
			foreach (var g in roots)
				g.tr.up?.children.Remove (g.tr);
			objects.RemoveAll (o => o.destroyed);
		}

		internal static Coroutine Run (MonoBehaviour owner, IEnumerator e, string name)
		{
			if (!owner.go.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = owner, e = e, name = name };
			routines.Add (r);
			r.Step ();
			return new Coroutine ();
		}

		internal static void Later (float delay, Object owner, Action act) => timers.Add ((Time.time + delay, owner, act));

		// Tolerates float rounding in the summed frame times.
		internal static bool Reached (float due, float now) => now >= due - 1e-4f;

		// Finds a method by name, private or inherited, with argc parameters.
		internal static MethodInfo Method (Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (!methods.TryGetValue (key, out var m)) {
				for (var t = type; m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == argc);
				methods[key] = m;
			}
			return m;
		}

		// Like the engine, an exception in game code is logged and the frame goes on.
		public static object Call (object target, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException);
				return null;
			}
		}

		internal static void Send (Component c, string message, object arg = null)
		{
			if (c is MonoBehaviour b && Method (c.GetType (), message, arg == null ? 0 : 1) is MethodInfo m && Call (c, m, arg == null ? null : new[] { arg }) is IEnumerator e)
				Run (b, e, null);
		}

		static List<MonoBehaviour> Live ()
		{
			var list = new List<MonoBehaviour> ();
			foreach (var o in objects)
				foreach (var c in o.components)
					if (c.live && c is MonoBehaviour m)
						list.Add (m);
			return list;
		}

		static void Each (string message)
		{
			foreach (var m in Live ())
				if (m.live && m.started)
					Send (m, message);
		}

		static bool Qualifies (Collider c) => !c.destroyed && c.enabled && c.go.activeInHierarchy;

		// Sphere overlap between enabled colliders, one of the two objects having a Rigidbody.
		static void Triggers ()
		{
			// No trigger flag is checked, so any overlap with a Rigidbody on either side raises
			// trigger messages, while Unity needs one of the two colliders marked as a trigger.
			var cols = new List<Collider> ();
			foreach (var o in objects)
				if (o.activeInHierarchy)
					foreach (var c in o.components)
						if (c is Collider k && k.enabled)
							cols.Add (k);
			var pos = cols.ConvertAll (c => c.transform.position);
			var body = cols.ConvertAll (c => c.GetComponent<Rigidbody> () != null);
			var now = new HashSet<(Collider, Collider)> ();
			var events = new List<(Collider, Collider, string)> ();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if ((body[i] || body[j]) && cols[i].go != cols[j].go && Vector3.Distance (pos[i], pos[j]) < cols[i].radius + cols[j].radius) {
						var p = (cols[i], cols[j]);
						now.Add (p);
						events.Add ((p.Item1, p.Item2, touching.Contains (p) ? "OnTriggerStay" : "OnTriggerEnter"));
					}
			foreach (var p in touching)
				if (!now.Contains (p) && Qualifies (p.Item1) && Qualifies (p.Item2))
					events.Add ((p.Item1, p.Item2, "OnTriggerExit"));
			touching = now;
			foreach (var (a, b, m) in events) {
				Tell (a, b, m);
				Tell (b, a, m);
			}
		}

		// Every MonoBehaviour on the object hears it, disabled ones too, as in the engine.
		static void Tell (Collider self, Collider other, string message)
		{
			foreach (var c in self.go.components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed && Qualifies (self) && Qualifies (other))
					Send (c, message, other);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static int frameCount { get; internal set; }
		// No fixed step runs while it is 0.
		public static float timeScale { get; set; } = 1;
	}

	public enum KeyCode
	{
		Escape, C, P, S
	}

	public static class Input
	{
		static bool down, up;
		static readonly HashSet<KeyCode> keysDown = new (), keysUp = new ();

		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;
		public static bool GetKeyDown (KeyCode key) => keysDown.Contains (key);
		public static bool GetKeyUp (KeyCode key) => keysUp.Contains (key);

		// Host side, primary button only: down and up last until the end of the frame.
		public static void SetMouse (Vector3 position, bool down, bool up)
		{
			mousePosition = position;
			Input.down |= down;
			Input.up |= up;
		}

		public static void SetKey (KeyCode key, bool down) => (down ? keysDown : keysUp).Add (key);

		internal static void EndFrame ()
		{
			down = up = false;
			keysDown.Clear ();
			keysUp.Clear ();
		}

		internal static void Reset ()
		{
			EndFrame ();
			mousePosition = Vector3.zero;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogWarning (object message) => Console.WriteLine ("Warning: " + message);
		public static void LogError (object message) => Console.WriteLine ("Error: " + message);
	}

	public enum RuntimePlatform
	{
		Android, IPhonePlayer, WindowsEditor
	}

	public static class Application
	{
		static string dataPath = Env ("GAME_DATA_PATH") ?? Path.Combine (Path.GetTempPath (), "game-data");

		/// <summary>
		/// Settable here and read from GAME_PLATFORM, falling back to Android, while Unity's
		/// platform is read-only and reports the running player.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = Enum.TryParse (Env ("GAME_PLATFORM"), true, out RuntimePlatform p) ? p : RuntimePlatform.Android;

		/// <summary>
		/// Settable here and taken from GAME_DATA_PATH or the temp folder, while Unity's
		/// persistentDataPath is read-only and fixed per platform.
		/// </summary>
		public static string persistentDataPath
		{
			get {
				Directory.CreateDirectory (dataPath);
				return dataPath;
			}
			set => dataPath = value;
		}

		/// <summary>
		/// Only raises Engine.quitRequested for the host to act on, while Unity closes the player.
		/// </summary>
		public static void Quit () => Engine.quitRequested = true;

		static string Env (string name)
		{
			string v = Environment.GetEnvironmentVariable (name);
			return string.IsNullOrEmpty (v) ? null : v;
		}
	}

	// Kept in memory only; Engine.Reset clears it.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new ();

		public static int GetInt (string key, int defaultValue = 0) => prefs.TryGetValue (key, out var v) && v is int i ? i : defaultValue;
		public static void SetInt (string key, int value) => prefs[key] = value;
		public static string GetString (string key, string defaultValue = "") => prefs.TryGetValue (key, out var v) && v is string s ? s : defaultValue;
		public static void SetString (string key, string value) => prefs[key] = value;
	}

	// Public fields only, as in the engine; bad JSON throws ArgumentException.
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new () { IncludeFields = true };

		public static string ToJson (object obj) => JsonSerializer.Serialize (obj, obj.GetType (), options);

		public static T FromJson<T> (string json)
		{
			try {
				return JsonSerializer.Deserialize<T> (json, options);
			} catch (JsonException e) {
				throw new ArgumentException (e.Message, e);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single, Additive
	}

	public struct Scene
	{
		public string name;
		public int buildIndex;
	}

	// The stand-in holds one scene: a load happens at the end of the frame and replaces it, Additive included.
	public static class SceneManager
	{
		public static Scene GetActiveScene () => Engine.scene;
		public static void LoadScene (int sceneBuildIndex) => Engine.Request (sceneBuildIndex);
		public static void LoadScene (string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.Request (sceneName);
		/// <summary>
		/// Returns nothing here, while Unity returns an AsyncOperation that tracks the load.
		/// </summary>
		public static void LoadSceneAsync (string sceneName) => Engine.Request (sceneName);

		// Nothing to do: the load that follows replaces the scene.
		public static void UnloadSceneAsync (Scene scene)
		{
		}
	}
}
