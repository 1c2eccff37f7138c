// Stand-in for the Unity engine, not the engine itself: objects, components, transforms, coroutines and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object compares equal to null, as in the engine.
		static bool Dead (Object o) => (object) o == null || o.destroyed;
		public static bool operator == (Object a, Object b) => Dead (a) ? Dead (b) : !Dead (b) && ReferenceEquals (a, b);
		public static bool operator != (Object a, Object b) => !(a == b);
		/// <summary>
		/// Equals compares references only, so a destroyed object is not Equals(null) here, while
		/// Unity's Equals treats it as null just as == does.
		/// </summary>
		public override bool Equals (object o) => ReferenceEquals (this, o);
		public override int GetHashCode () => base.GetHashCode ();

		/// <summary>
		/// Destruction takes effect at once here, while Unity completes it after the current Update
		/// loop; a Transform is skipped without a message, where Unity logs an error.
		/// </summary>
		public static void Destroy (Object obj)
		{
			if (obj == null || obj is Transform)
				return;
			if (obj is GameObject g) {
				Engine.Kill (new List<GameObject> { g });
				return;
			}
			if (obj is Component c) {
				Engine.Deactivate (c, true);
				c.go.components.Remove (c);
			}
			obj.destroyed = true;
		}

		public static void Destroy (Object obj, float t) => Engine.Later (t, obj, () => Destroy (obj));

		public static void DontDestroyOnLoad (Object target)
		{
			Transform t = target is Component c ? c.transform : ((GameObject) target).transform;
			while (t.up != null)
				t = t.up;
			t.go.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			foreach (var o in Engine.objects)
				if (o.activeInHierarchy)
					foreach (var c in o.components)
						if (c is T t && (!(c is Behaviour b) || b.enabled))
							return t;
			return null;
		}

		// Clones the whole GameObject of original, remapping references into the copied hierarchy.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var map = new Dictionary<Object, Object> ();
			var made = new List<Component> ();
			GameObject src = original as GameObject ?? (original as Component).go;
			GameObject root = Clone (src, null, map, made);
			root.name = src.name + "(Clone)";
			root.tr.localPosition = position;
			root.tr.localRotation = rotation;
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			foreach (var k in made)
				for (var type = k.GetType (); type != typeof (Object); type = type.BaseType)
					foreach (var f in type.GetFields (flags)) {
						object v = f.GetValue (k);
						if (v is Object o && map.TryGetValue (o, out var r))
							f.SetValue (k, r);
					}
			foreach (var k in made)
				Engine.Added (k);
			return (T) map[original];
		}

		static GameObject Clone (GameObject g, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			// The memberwise copy leaves list and array fields shared between original and clone,
			// while Unity copies serialized collections into new ones.
			var n = (GameObject) g.MemberwiseClone ();
			n.components = new ();
			n.kept = false;
			map[g] = n;
			Engine.objects.Add (n);
			foreach (var c in g.components) {
				var k = (Component) c.MemberwiseClone ();
				k.go = n;
				k.awoken = k.started = k.live = k.queued = false;
				n.components.Add (k);
				map[c] = k;
				made.Add (k);
			}
			n.tr = (Transform) map[g.tr];
			n.tr.up = parent;
			n.tr.children = new ();
			parent?.children.Add (n.tr);
			foreach (var t in g.tr.children)
				Clone (t.go, n.tr, map, made);
			return n;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new ();
		internal Transform tr;
		internal bool active = true, kept;
		public string tag = "Untagged";

		public GameObject () : this ("New Game Object")
		{
		}

		// A Transform subclass among the components, such as RectTransform, becomes the transform.
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			Engine.objects.Add (this);
			Type t = Array.Find (components, c => typeof (Transform).IsAssignableFrom (c)) ?? typeof (Transform);
			tr = (Transform) Attach (t);
			foreach (var c in components)
				if (c != t)
					AddComponent (c);
		}

		public GameObject gameObject => this;
		public Transform transform => tr;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (tr.up == null || tr.up.go.activeInHierarchy);

		/// <summary>
		/// Matches the exact name only, while Unity's Find also accepts a hierarchy path.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name && o.activeInHierarchy);
		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws for it.
		/// </summary>
		public static GameObject FindWithTag (string tag) => Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag (string tag) => FindWithTag (tag);

		public void SetActive (bool value)
		{
			if (active == value || destroyed)
				return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy)
				Engine.Cascade (this, !was);
		}

		public T GetComponent<T> ()
		{
			foreach (var c in components)
				if (c is T t)
					return t;
			return default;
		}

		// This object, then its active descendants, depth first.
		public T GetComponentInChildren<T> ()
		{
			T t = GetComponent<T> ();
			foreach (var c in tr.children)
				if (t == null && c.go.active)
					t = c.go.GetComponentInChildren<T> ();
			return t;
		}

		public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			Component c = Attach (type);
			Engine.Added (c);
			return c;
		}

		Component Attach (Type type)
		{
			var c = (Component) Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			return c;
		}

		internal void Each (bool all, List<GameObject> list)
		{
			list.Add (this);
			foreach (var c in tr.children)
				if (all || c.go.active)
					c.go.Each (all, list);
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started, live, queued;

		public GameObject gameObject => go;
		public Transform transform => go.tr;
		public string tag { get => go.tag; set => go.tag = value; }
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T> () => go.GetComponent<T> ();
		public T GetComponentInChildren<T> () => go.GetComponentInChildren<T> ();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set {
				if (on == value)
					return;
				on = value;
				if (value)
					Engine.Activate (this);
				else
					Engine.Deactivate (this, false);
			}
		}

		public bool isActiveAndEnabled => live;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run (this, routine, null);
		public Coroutine StartCoroutine (string methodName) => StartCoroutine (methodName, null);

		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = Engine.Method (GetType (), methodName, value == null ? 0 : 1);
			if (m == null) {
				Debug.LogError ("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var e = Engine.Call (this, m, value == null ? null : new[] { value }) as IEnumerator;
			return e == null ? null : Engine.Run (this, e, methodName);
		}

		public void StopCoroutine (string methodName)
		{
			foreach (var r in Engine.routines)
				if (ReferenceEquals (r.owner, this) && r.name == methodName)
					r.done = true;
			Engine.routines.RemoveAll (r => r.done);
		}

		public void Invoke (string methodName, float time)
		{
			MethodInfo m = Engine.Method (GetType (), methodName, 0);
			if (m == null)
				Debug.LogError ("Trying to Invoke method: " + GetType ().Name + "." + methodName + " couldn't be called.");
			else
				Engine.Later (time, this, () => Engine.Call (this, m, null));
		}
	}

	public class Transform : Component
	{
		internal Transform up;
		internal List<Transform> children = new ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		// Stored only: scale does not affect world positions in the stand-in.
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : Quaternion.Inverse (up.rotation) * (value - up.position);
		}

		public Quaternion rotation
		{
			get => up == null ? localRotation : up.rotation * localRotation;
			set => localRotation = up == null ? value : Quaternion.Inverse (up.rotation) * value;
		}

		// Setting the parent keeps the local position, not the world one.
		public void SetParent (Transform p)
		{
			// Unity's one-argument SetParent keeps the world position instead.
			bool was = go.activeInHierarchy;
			up?.children.Remove (this);
			up = p;
			p?.children.Add (this);
			if (was != go.activeInHierarchy)
				Engine.Cascade (go, !was);
		}

		public Transform GetChild (int index) => children[index];
		public Vector3 InverseTransformPoint (Vector3 p) => Quaternion.Inverse (rotation) * (p - position);

		// No roll: yaw from the horizontal direction, pitch from the vertical.
		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d == Vector3.zero)
				return;
			double flat = Math.Sqrt (d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler ((float) Math.Atan2 (-d.y, flat) * Mathf.Rad2Deg, (float) Math.Atan2 (d.x, d.z) * Mathf.Rad2Deg, 0);
		}
	}

	public class RectTransform : Transform
	{
	}

	public sealed class Coroutine
	{
	}

	public sealed class WaitForSeconds
	{
		internal float t;

		public WaitForSeconds (float seconds) => t = seconds;
	}

	public sealed class WaitForSecondsRealtime
	{
		internal float t;

		public WaitForSecondsRealtime (float time) => t = time;
	}

	public sealed class WaitForEndOfFrame
	{
	}

	class Routine
	{
		public MonoBehaviour owner;
		public IEnumerator e;
		public string name;
		public object wait;
		public int frame;
		public float until;
		public bool done;

		// Runs up to the next yield and notes what it waits for.
		public void Step ()
		{
			bool more;
			try {
				more = e.MoveNext ();
			} catch (Exception x) {
				Debug.LogError (x);
				more = false;
			}
			if (!more || done) {
				done = true;
				Engine.routines.Remove (this);
				return;
			}
			wait = e.Current;
			frame = Time.frameCount;
			until = wait is WaitForSeconds s ? Time.time + s.t : wait is WaitForSecondsRealtime r ? Time.unscaledTime + r.t : 0;
		}

		public bool Due (bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			return !endOfFrame && frame < Time.frameCount && Engine.Reached (until, wait is WaitForSecondsRealtime ? Time.unscaledTime : Time.time);
		}
	}
}
