// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// MonoBehaviour and Transform, with the members the game's scripts and the host call. Not the real
// engine: there is no rendering; Engine.cs runs the scene.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public static void Destroy (Object o)
		{
			Engine.Destroy (o);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			Engine.Keep (o);
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Instantiate (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate (original, position, rotation);
		}

		// The active objects of the scene that carry a T.
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject g in Engine.Scene ())
				foreach (Component c in g.components)
					if (c is T t)
						found.Add (t);
			return found.ToArray ();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab, kept;
		bool active = true;
		/// <summary>
		/// This is a plain field, so any string can be set. Unity throws when a tag that is not
		/// defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Engine.Attach (this, transform);
			Engine.roots.Add (this);
		}

		public bool activeSelf { get { return active; } }

		internal bool activeInHierarchy {
			get { return active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (activeInHierarchy)
				Engine.Enable (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Engine.Attach (this, c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }

		// By name, or by a path such as "Enemy/che1/saiche1"; active objects only.
		public static GameObject Find (string name)
		{
			string[] path = name.Split ('/');
			foreach (GameObject g in Engine.Scene ()) {
				Transform t = g.transform;
				int i = path.Length - 1;
				while (i >= 0 && !(t is null) && t.name == path [i]) {
					t = t.parent;
					i--;
				}
				if (i < 0)
					return g;
			}
			return null;
		}

		/// <summary>
		/// An unknown tag gives null here. Unity's FindWithTag throws for a tag that is not defined
		/// in the project.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			GameObject[] found = FindGameObjectsWithTag (tag);
			return found.Length > 0 ? found [0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject g in Engine.Scene ())
				if (g.tag == tag)
					found.Add (g);
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		/// <summary>
		/// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine that can later
		/// be stopped.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			Engine.StartCoroutine (this, routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	// World values are the parent's applied to the local ones; there is no scale.
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting the parent keeps the world position and rotation.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform is null)
					Engine.roots.Remove (gameObject);
				else
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value is null)
					Engine.roots.Add (gameObject);
				else
					value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler (value); }
		}

		/// <summary>
		/// Only a direct child with exactly this name matches. Unity's FindChild also follows a
		/// path such as "carE/line01" down through the children.
		/// </summary>
		public Transform FindChild (string name)
		{
			foreach (Transform child in children)
				if (child.name == name)
					return child;
			return null;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		// Along the object's own axes.
		public void Translate (Vector3 translation)
		{
			position = position + rotation * translation;
		}

		// About the object's own axes.
		public void Rotate (float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler (x, y, z);
		}
	}
}
