// Stand-in for the Unity engine's player loop (UnityEngine): scenes, messages, coroutines, trigger
// contacts, time, keys, Application and Debug. Not the real engine: nothing is rendered or heard.
// Engine is the stand-in's own surface, through which the host does Unity's part: it registers a
// builder for each level, loads a level, runs frames, presses keys and sends messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double wake;
			public bool done;
		}

		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action> ();
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<Collider> colliders = new List<Collider> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<GameObject> doomed = new List<GameObject> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), up = new HashSet<KeyCode> ();
		static bool building;
		internal static int pendingLevel = -1;
		internal static double time;
		internal static int frameCount;
		internal static float deltaTime = 1f / 60;

		// Exceptions thrown inside the scripts' messages and coroutines; each is logged and the frame goes on.
		public static int Errors { get; private set; }

		// Set by Application.Quit.
		public static bool Quitting { get; internal set; }

		public static void Register (int level, Action build)
		{
			builders [level] = build;
		}

		// Keeps an object and its children out of the scene: never found, never sent messages, only copied.
		public static void Prefab (GameObject g)
		{
			g.prefab = true;
		}

		public static void Press (KeyCode key)
		{
			down.Add (key);
		}

		public static void Release (KeyCode key)
		{
			up.Add (key);
		}

		// Sends a message to every active behaviour of the scene, as a tapped NGUI button does.
		public static void Send (string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (Live (b))
					Call (b, message);
		}

		// Destroys every root not kept across loads, builds the level, then wakes its objects.
		public static void Load (int level)
		{
			foreach (GameObject g in roots.ToArray ())
				if (!g.kept)
					Kill (g);
			touching.Clear ();
			Application.loadedLevel = level;
			building = true;
			try {
				builders [level] ();
			} finally {
				building = false;
			}
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.awoken && Live (b))
					Wake (b);
		}

		public static void Frame ()
		{
			deltaTime = 1f / Application.targetFrameRate;
			time += deltaTime;
			frameCount++;
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.awoken && !b.started && Live (b)) {
					b.started = true;
					Call (b, "Start");
				}
			Contacts ();
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.started && Live (b))
					Call (b, "Update");
			foreach (Routine r in routines.ToArray ())
				if (r.owner.destroyed)
					r.done = true;
				else if (!r.done && frameCount >= r.frame && time + 1e-6 >= r.wake)
					Step (r);
			down.Clear ();
			up.Clear ();
			foreach (GameObject g in doomed.ToArray ())
				Kill (g);
			doomed.Clear ();
			behaviours.RemoveAll (b => b.destroyed);
			colliders.RemoveAll (c => c.destroyed);
			routines.RemoveAll (r => r.done);
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load (level);
			}
		}

		internal static void Attach (GameObject g, Component c)
		{
			c.gameObject = g;
			g.components.Add (c);
			if (c is Collider collider)
				colliders.Add (collider);
			if (c is MonoBehaviour b) {
				FillUnset (b);
				behaviours.Add (b);
				if (!building && Live (b))
					Wake (b);
			}
		}

		// Unity's serializer leaves a public array or string that the scene does not set empty, not null.
		static void FillUnset (MonoBehaviour b)
		{
			foreach (FieldInfo f in b.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public)) {
				if (f.GetValue (b) != null)
					continue;
				if (f.FieldType == typeof (string))
					f.SetValue (b, "");
				else if (f.FieldType.IsArray)
					f.SetValue (b, Array.CreateInstance (f.FieldType.GetElementType (), 0));
			}
		}

		static void Wake (MonoBehaviour b)
		{
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			Call (b, "OnEnable");
		}

		// Called when an object becomes active: OnEnable on each behaviour, Awake before it the first time.
		internal static void Enable (GameObject g)
		{
			if (building || !InScene (g))
				return;
			foreach (Component c in g.components.ToArray ())
				if (c is MonoBehaviour b && g.activeInHierarchy)
					Wake (b);
			foreach (Transform child in g.transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					Enable (child.gameObject);
		}

		static bool InScene (GameObject g)
		{
			Transform t = g.transform;
			while (!(t.parent is null))
				t = t.parent;
			return !t.gameObject.prefab && !g.destroyed;
		}

		static bool Live (Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && InScene (c.gameObject);
		}

		// The active objects of the scene, parents before children.
		internal static IEnumerable<GameObject> Scene ()
		{
			foreach (GameObject root in roots.ToArray ())
				if (!root.prefab)
					foreach (GameObject g in Active (root))
						yield return g;
		}

		static IEnumerable<GameObject> Active (GameObject g)
		{
			if (!g.activeSelf)
				yield break;
			yield return g;
			foreach (Transform child in g.transform.children.ToArray ())
				foreach (GameObject c in Active (child.gameObject))
					yield return c;
		}

		static void Call (MonoBehaviour b, string name, params object[] args)
		{
			string key = b.GetType ().FullName + "." + name + "/" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = b.GetType (); m == null && t != typeof (MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == name && candidate.GetParameters ().Length == args.Length)
							m = candidate;
				methods [key] = m;
			}
			if (m == null)
				return;
			try {
				if (m.Invoke (b, args) is IEnumerator routine)
					StartCoroutine (b, routine);
			} catch (TargetInvocationException e) {
				Fail (e.InnerException);
			}
		}

		static void Fail (Exception e)
		{
			Errors++;
			Console.Error.WriteLine ("Exception: " + e);
		}

		// Runs the routine at once up to its first yield.
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			Step (r);
			if (!r.done)
				routines.Add (r);
		}

		static void Step (Routine r)
		{
			try {
				r.done = !r.body.MoveNext ();
			} catch (Exception e) {
				r.done = true;
				Fail (e);
			}
			WaitForSeconds wait = r.done ? null : r.body.Current as WaitForSeconds;
			r.frame = frameCount + 1;
			r.wake = wait == null ? 0 : time + wait.seconds;
		}

		// Each pair of enabled colliders on active objects whose boxes start to overlap this frame.
		static void Contacts ()
		{
			List<Collider> live = colliders.FindAll (c => c.enabled && Live (c));
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)> ();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live [i], b = live [j];
					if (!Overlap (a, b))
						continue;
					now.Add ((a, b));
					if (!touching.Contains ((a, b)) && !touching.Contains ((b, a)))
						entered.Add ((a, b));
				}
			touching = now;
			foreach ((Collider a, Collider b) in entered) {
				Enter (a, b);
				Enter (b, a);
			}
		}

		static bool Overlap (Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position, s = (a.extent + b.extent) * 0.5f;
			return Math.Abs (d.x) < s.x && Math.Abs (d.y) < s.y && Math.Abs (d.z) < s.z;
		}

		static void Enter (Collider self, Collider other)
		{
			foreach (Component c in self.gameObject.components.ToArray ())
				if (c is MonoBehaviour b && Live (b))
					Call (b, "OnTriggerEnter", other);
		}

		internal static void Destroy (Object o)
		{
			if (o is GameObject g)
				doomed.Add (g);
		}

		static void Kill (GameObject g)
		{
			if (g.destroyed)
				return;
			foreach (Transform child in g.transform.children.ToArray ())
				Kill (child.gameObject);
			if (g.transform.parent is null)
				roots.Remove (g);
			else
				g.transform.parent.children.Remove (g.transform);
			g.destroyed = true;
			foreach (Component c in g.components)
				c.destroyed = true;
		}

		internal static void Keep (Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).kept = true;
		}

		// Deep-copies the hierarchy and its components' fields, re-pointing references inside it to
		// the copies, then wakes the copy.
		internal static Object Instantiate (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			bool wasBuilding = building;
			building = true;
			GameObject copy = Copy (source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component c && !(c is Transform))
					for (Type t = c.GetType (); t != typeof (MonoBehaviour) && t != typeof (Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue (pair.Value, Map (f.GetValue (c), map));
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.localRotation = rotation ?? source.transform.rotation;
			if (copy.activeSelf)
				Enable (copy);
			return map [original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject (source.name);
			g.tag = source.tag;
			g.SetActive (source.activeSelf);
			if (!(parent is null))
				g.transform.parent = parent;
			g.transform.localPosition = source.transform.localPosition;
			g.transform.localRotation = source.transform.localRotation;
			map [source] = g;
			map [source.transform] = g.transform;
			foreach (Component c in source.components)
				if (!(c is Transform)) {
					Component n = (Component)Activator.CreateInstance (c.GetType ());
					Attach (g, n);
					map [c] = n;
				}
			foreach (Transform child in source.transform.children)
				Copy (child.gameObject, g.transform, map);
			return g;
		}

		static object Map (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue (o, out Object copy) ? copy : o;
			if (value is Material m)
				return m.Copy ();
			if (value is Array a) {
				Array copy = (Array)a.Clone ();
				for (int i = 0; i < a.Length; i++)
					copy.SetValue (Map (a.GetValue (i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	// A fixed step: each frame lasts 1 / Application.targetFrameRate seconds of game time.
	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static float time { get { return (float)Engine.time; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum KeyCode
	{
		A,
		D,
		J
	}

	// A key is down or up only in the frame it went down or up.
	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.down.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return Engine.up.Contains (key);
		}
	}

	public static class Application
	{
		public static int targetFrameRate = 60;
		public static int loadedLevel { get; internal set; }

		// At the end of the frame.
		public static void LoadLevel (int index)
		{
			Engine.pendingLevel = index;
		}

		public static void Quit ()
		{
			Engine.Quitting = true;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.Error.WriteLine (message);
		}

		public static void LogError (object message)
		{
			Console.Error.WriteLine ("Error: " + message);
		}
	}
}
