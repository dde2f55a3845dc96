// Stand-in for the Unity player's frame loop, as the host drives it: scenes, Instantiate, Destroy,
// messages, coroutines, 2D triggers, key presses and the callbacks that stand-in services queue.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 1f / 30f;
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>> ();
		static List<Action> later = new List<Action> ();
		static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>> ();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static int pendingScene = -1;
		static AsyncOperation pendingLoad;
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode> ();
		internal static string guiClick;
		static string guiPressed;
		internal static List<string> guiButtons = new List<string> ();
		public static List<string> LastGuiButtons = new List<string> ();
		public static int frameCount;
		public static int loadedLevel = -1;
		public static List<Exception> Exceptions = new List<Exception> ();

		// ---- host-facing calls ----

		public static void RegisterScene (int index, Action build)
		{
			scenes [index] = build;
		}

		public static void LoadScene (int index)
		{
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.keep && !go.prefab && go.transform.parent == null) {
					DestroyNow (go);
				}
			}
			loadedLevel = index;
			scenes [index] ();
		}

		public static void MarkPrefab (GameObject root)
		{
			foreach (GameObject o in root.Tree ()) {
				o.prefab = true;
			}
		}

		public static void Later (Action action)
		{
			later.Add (action);
		}

		public static void Press (KeyCode key)
		{
			keysPressed.Add (key);
		}

		public static void ClickGui (string text)
		{
			guiPressed = text;
		}

		public static void Run (float seconds)
		{
			int frames = (int)Math.Round (seconds / Step);
			for (int i = 0; i < frames; i++) {
				Frame ();
			}
		}

		/// <summary>Live, non-prefab objects in hierarchy order.</summary>
		public static IEnumerable<GameObject> Hierarchy ()
		{
			foreach (GameObject root in objects.ToArray ()) {
				if (!root.prefab && !root.destroyed && root.transform.parent == null) {
					foreach (GameObject o in root.Tree ()) {
						yield return o;
					}
				}
			}
		}

		public static GameObject Find (string name, int nth = 1)
		{
			foreach (GameObject o in Hierarchy ()) {
				if (o.name == name && o.activeInHierarchy && --nth == 0) {
					return o;
				}
			}
			return null;
		}

		public static void Broadcast (string message, object argument)
		{
			foreach (MonoBehaviour b in Behaviours ()) {
				Call (b, message, argument);
			}
		}

		public static void Frame ()
		{
			frameCount++;
			// Each frame advances a fixed 1/30 s times timeScale, where Unity uses the real time
			// between frames.
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode> ();
			guiClick = guiPressed;
			guiPressed = null;
			List<Action> due = later;
			later = new List<Action> ();
			foreach (Action a in due) {
				Guard (a);
			}
			StartPending ();
			// Behaviours get Update but never FixedUpdate or LateUpdate, both of which Unity calls
			// on its own schedule.
			foreach (MonoBehaviour b in Behaviours ()) {
				if (b.started) {
					Call (b, "Update");
				}
			}
			ResumeCoroutines (false);
			// Trigger checks run after Update and coroutines here; Unity runs them in its physics
			// step before Update.
			Triggers ();
			guiButtons = new List<string> ();
			foreach (MonoBehaviour b in Behaviours ()) {
				// OnGUI runs once a frame here, where Unity calls it several times per frame, once
				// for each GUI event such as layout and repaint.
				Call (b, "OnGUI");
			}
			LastGuiButtons = guiButtons;
			ResumeCoroutines (true);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray ()) {
				if (d.Value <= Time.time) {
					destroys.Remove (d);
					DestroyNow (d.Key);
				}
			}
			keysDown.Clear ();
			guiClick = null;
			if (pendingScene >= 0) {
				int scene = pendingScene;
				AsyncOperation op = pendingLoad;
				pendingScene = -1;
				pendingLoad = null;
				// The scene loads after the whole frame and its operation is done at once, while
				// Unity's LoadLevelAsync loads over later frames and reports progress.
				LoadScene (scene);
				if (op != null) {
					op.isDone = true;
				}
			}
		}

		// ---- lifecycle ----

		static IEnumerable<MonoBehaviour> Behaviours ()
		{
			foreach (GameObject o in objects.ToArray ()) {
				if (o.prefab || !o.activeInHierarchy) {
					continue;
				}
				foreach (Component c in o.components.ToArray ()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && !b.destroyed && b.enabled && o.activeInHierarchy) {
						yield return b;
					}
				}
			}
		}

		static void StartPending ()
		{
			bool any = true;
			while (any) {
				any = false;
				foreach (MonoBehaviour b in Behaviours ()) {
					if (!b.started) {
						b.started = true;
						any = true;
						Call (b, "Start");
					}
				}
			}
		}

		internal static void Awake (Component c)
		{
			if (c.go.prefab || !(c is MonoBehaviour)) {
				return;
			}
			// Awake runs at once even for a component on an inactive object; Unity holds it back
			// until the object first becomes active.
			Call (c, "Awake");
			if (c.go.activeInHierarchy && ((Behaviour)c).enabled) {
				Call (c, "OnEnable");
			}
		}

		internal static void ActiveChanged (GameObject go, bool nowActive)
		{
			if (go.prefab) {
				return;
			}
			foreach (GameObject o in go.Tree ()) {
				if (!o.active) {
					continue;
				}
				foreach (Component c in o.components.ToArray ()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || !b.enabled) {
						continue;
					}
					if (!nowActive) {
						StopCoroutines (b, co => true);
					}
					Call (b, nowActive ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal static void Destroy (Object obj, float t)
		{
			if ((object)obj != null && !obj.destroyed) {
				destroys.Add (new KeyValuePair<Object, float> (obj, Time.time + t));
			}
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				if (c is MonoBehaviour && c.go.activeInHierarchy && ((Behaviour)c).enabled) {
					Call (c, "OnDisable");
				}
				Call (c, "OnDestroy");
				StopCoroutines (c as MonoBehaviour, co => true);
				c.destroyed = true;
				c.go.components.Remove (c);
				return;
			}
			List<GameObject> tree = go.Tree ().ToList ();
			foreach (GameObject o in tree) {
				bool wasActive = o.activeInHierarchy;
				foreach (Component c in o.components.ToArray ()) {
					if (c is MonoBehaviour && wasActive && ((Behaviour)c).enabled) {
						Call (c, "OnDisable");
					}
				}
			}
			foreach (GameObject o in tree) {
				foreach (Component c in o.components.ToArray ()) {
					if (c is MonoBehaviour) {
						Call (c, "OnDestroy");
						StopCoroutines ((MonoBehaviour)c, co => true);
					}
					c.destroyed = true;
				}
				o.destroyed = true;
				objects.Remove (o);
			}
			go.transform.SetParentKeepLocal (null);
		}

		// ---- messages ----

		public static object Call (Component target, string method, params object[] args)
		{
			Type type = target.GetType ();
			string key = type.FullName + ":" + method + ":" + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == args.Length);
				}
				methods [key] = m;
			}
			if (m == null) {
				return null;
			}
			object result = null;
			Guard (() => result = m.Invoke (target, args));
			return result;
		}

		static void Guard (Action a)
		{
			try {
				a ();
			} catch (Exception e) {
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Exceptions.Add (inner);
				Console.WriteLine ("Exception: " + inner);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine ();
			co.owner = owner;
			co.routine = routine;
			Advance (co);
			if (!co.done) {
				coroutines.Add (co);
			}
			return co;
		}

		internal static void StopCoroutines (MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.owner == (object)owner && match (co)) {
					co.done = true;
					coroutines.Remove (co);
				}
			}
		}

		internal static string IteratorName (IEnumerator routine)
		{
			string n = routine.GetType ().Name;
			int open = n.IndexOf ('<'), close = n.IndexOf ('>');
			return open >= 0 && close > open ? n.Substring (open + 1, close - open - 1) : n;
		}

		static void Advance (Coroutine co)
		{
			bool more = false;
			try {
				more = co.routine.MoveNext ();
			} catch (Exception e) {
				Exceptions.Add (e);
				Console.WriteLine ("Exception: " + e);
			}
			if (!more) {
				co.done = true;
				coroutines.Remove (co);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frameCount;
			WaitForSeconds w = co.wait as WaitForSeconds;
			if (w != null) {
				co.until = Time.time + w.seconds;
			}
		}

		static void ResumeCoroutines (bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray ()) {
				if (co.done || co.owner.destroyed) {
					coroutines.Remove (co);
					continue;
				}
				if ((co.wait is WaitForEndOfFrame) != endOfFrame || !Ready (co)) {
					continue;
				}
				Advance (co);
			}
		}

		static bool Ready (Coroutine co)
		{
			object w = co.wait;
			if (w is WaitForSeconds) {
				return Time.time >= co.until - 0.0001f;
			}
			if (w is WWW) {
				((WWW)w).Wait ();
				return true;
			}
			if (w is AsyncOperation) {
				return ((AsyncOperation)w).isDone;
			}
			if (w is Coroutine) {
				return ((Coroutine)w).done;
			}
			return w is WaitForEndOfFrame || co.frame < frameCount;
		}

		// ---- scenes ----

		internal static AsyncOperation RequestScene (int index)
		{
			pendingScene = index;
			pendingLoad = new AsyncOperation ();
			return pendingLoad;
		}

		// ---- 2D triggers ----

		static void Triggers ()
		{
			List<Collider2D> live = new List<Collider2D> ();
			foreach (GameObject o in objects) {
				if (!o.prefab && o.activeInHierarchy) {
					foreach (Component c in o.components) {
						Collider2D col = c as Collider2D;
						if (col != null && col.enabled && !col.destroyed) {
							live.Add (col);
						}
					}
				}
			}
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>> ();
			List<Tuple<Collider2D, Collider2D>> entered = new List<Tuple<Collider2D, Collider2D>> ();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider2D a = live [i], b = live [j];
					// A pair counts when either is a trigger, with no Rigidbody2D needed and no
					// layer check, unlike Unity, which needs a Rigidbody2D on one of them.
					if ((!a.isTrigger && !b.isTrigger) || a.go == b.go) {
						continue;
					}
					Vector3 d = a.transform.position - b.transform.position;
					float r = a.Radius + b.Radius;
					// Every collider is taken as a circle of its Radius around its position in x
					// and y, whatever its shape, where Unity tests the real shapes.
					if (d.x * d.x + d.y * d.y < r * r) {
						Tuple<Collider2D, Collider2D> pair = Tuple.Create (a, b);
						now.Add (pair);
						if (!touching.Contains (pair)) {
							entered.Add (pair);
						}
					}
				}
			}
			touching = now;
			// Only OnTriggerEnter2D is sent, on first overlap; Unity also sends OnTriggerStay2D
			// while the pair overlaps and OnTriggerExit2D when it parts.
			foreach (Tuple<Collider2D, Collider2D> pair in entered) {
				SendTrigger (pair.Item1, pair.Item2);
				SendTrigger (pair.Item2, pair.Item1);
			}
		}

		static void SendTrigger (Collider2D self, Collider2D other)
		{
			if (self.destroyed || other.destroyed || !self.go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in self.go.GetComponents<MonoBehaviour> ()) {
				Call (b, "OnTriggerEnter2D", other);
			}
		}

		// ---- Instantiate ----

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> made = new List<KeyValuePair<Component, Component>> ();
			GameObject copy = CopyTree (source, map, made);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (KeyValuePair<Component, Component> pair in made) {
				CopyFields (pair.Key, pair.Value, map);
			}
			foreach (KeyValuePair<Component, Component> pair in made) {
				Awake (pair.Value);
			}
			return original is Component ? (Object)map [original] : copy;
		}

		static GameObject CopyTree (GameObject source, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> made)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			map [source] = copy;
			map [source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (Component c in source.components) {
				if (c is Transform || c.destroyed) {
					continue;
				}
				Component n = (Component)Activator.CreateInstance (c.GetType (), true);
				n.go = copy;
				copy.components.Add (n);
				map [c] = n;
				made.Add (new KeyValuePair<Component, Component> (c, n));
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, map, made).transform.SetParentKeepLocal (copy.transform);
			}
			return copy;
		}

		static IEnumerable<FieldInfo> SerializedFields (Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined (typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized) {
						yield return f;
					}
				}
			}
		}

		static bool IsSerializableClass (Type t)
		{
			return t.IsClass && t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom (t);
		}

		static void CopyFields (object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields (source.GetType ())) {
				object value;
				if (CopyValue (f.GetValue (source), f.FieldType, map, out value)) {
					f.SetValue (target, value);
				}
			}
		}

		static bool CopyValue (object value, Type type, Dictionary<object, object> map, out object copy)
		{
			copy = value;
			if (value == null || value is string || type.IsValueType) {
				return true;
			}
			if (value is Object) {
				object mapped;
				if (map.TryGetValue (value, out mapped)) {
					copy = mapped;
				}
				return true;
			}
			if (value is Array) {
				Array source = (Array)value;
				Array array = Array.CreateInstance (type.GetElementType (), source.Length);
				for (int i = 0; i < source.Length; i++) {
					object element;
					CopyValue (source.GetValue (i), type.GetElementType (), map, out element);
					array.SetValue (element, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition () == typeof(List<>)) {
				IList list = (IList)Activator.CreateInstance (type);
				foreach (object item in (IList)value) {
					object element;
					CopyValue (item, type.GetGenericArguments () [0], map, out element);
					list.Add (element);
				}
				copy = list;
				return true;
			}
			if (IsSerializableClass (value.GetType ())) {
				copy = Activator.CreateInstance (value.GetType (), true);
				CopyFields (value, copy, map);
				return true;
			}
			return false;
		}

		/// <summary>As Unity's serializer leaves them, array, List and serializable fields never start null.</summary>
		internal static void FillSerialized (Component c)
		{
			foreach (FieldInfo f in SerializedFields (c.GetType ())) {
				if (f.GetValue (c) != null) {
					continue;
				}
				Type t = f.FieldType;
				if (t.IsArray) {
					f.SetValue (c, Array.CreateInstance (t.GetElementType (), 0));
				} else if ((t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>)) || IsSerializableClass (t)) {
					f.SetValue (c, Activator.CreateInstance (t, true));
				}
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
