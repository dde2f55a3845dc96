// Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): only what the game's scripts call. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool (Object o)
		{
			return o != null;
		}

		public override string ToString ()
		{
			return name;
		}

		public static Object Instantiate (Object original)
		{
			return Engine.Clone (original, null, null);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, position, rotation);
		}

		public static void Destroy (Object obj)
		{
			Destroy (obj, 0);
		}

		public static void Destroy (Object obj, float t)
		{
			Engine.Destroy (obj, t);
		}

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go != null) {
				// For a child object this marks the whole hierarchy from its root, whereas Unity
				// applies DontDestroyOnLoad only to root objects.
				foreach (GameObject o in go.transform.root.gameObject.Tree ()) {
					o.keep = true;
				}
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool active = true;
		internal bool prefab;
		internal bool keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.go = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public void SetActive (bool value)
		{
			if (value == active) {
				return;
			}
			bool before = activeInHierarchy;
			active = value;
			if (before != activeInHierarchy) {
				Engine.ActiveChanged (this, value);
			}
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof(T));
		}

		public Component AddComponent (Type type)
		{
			Component c = (Component)Activator.CreateInstance (type, true);
			c.go = this;
			components.Add (c);
			Engine.FillSerialized (c);
			Engine.Awake (c);
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			return (T)GetComponent (typeof(T));
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType (c) && !c.destroyed) {
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					found.Add ((T)c);
				}
			}
			return found.ToArray ();
		}

		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }

		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }

		public Animation animation { get { return GetComponent<Animation> (); } }

		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public void SendMessage (string methodName)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) {
				Engine.Call (b, methodName);
			}
		}

		internal IEnumerable<GameObject> Tree ()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray ()) {
				foreach (GameObject o in child.gameObject.Tree ()) {
					yield return o;
				}
			}
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }

		public Transform transform { get { return go.transform; } }

		public override string name { get { return go.name; } set { go.name = value; } }

		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T> () where T : Component
		{
			return go.GetComponent<T> ();
		}

		public Rigidbody2D rigidbody2D { get { return go.rigidbody2D; } }

		public Collider2D collider2D { get { return go.collider2D; } }

		public Animation animation { get { return go.animation; } }

		public AudioSource audio { get { return go.audio; } }

		public void SendMessage (string methodName)
		{
			go.SendMessage (methodName);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField]
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (value == isEnabled) {
					return;
				}
				isEnabled = value;
				if (go.activeInHierarchy && !go.prefab) {
					Engine.Call (this, value ? "OnEnable" : "OnDisable");
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			return Engine.StartCoroutine (this, routine);
		}

		public Coroutine StartCoroutine (string methodName)
		{
			return StartCoroutine ((IEnumerator)Engine.Call (this, methodName));
		}

		public void StopCoroutine (string methodName)
		{
			Engine.StopCoroutines (this, c => Engine.IteratorName (c.routine) == methodName);
		}

		public void StopCoroutine (IEnumerator routine)
		{
			Engine.StopCoroutines (this, c => c.routine == routine);
		}

		public static void print (object message)
		{
			Debug.Log (message);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage (AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped here; Unity's AddComponentMenu keeps it in its componentMenu
		/// property.
		/// </summary>
		public AddComponentMenu (string menuName)
		{
		}
	}
}
