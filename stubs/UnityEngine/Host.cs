// Stand-in for the Unity engine: Host plays the engine's part for a test or the example. It holds the world,
// runs frames (Unity's messages in Unity's order), records what the game draws, asks for and calls out, and
// resets the engine's static state between runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		public class Draw {
			public string kind;
			public Rect rect;
			public string text;
			public Texture image;
			public override string ToString() { return kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (image != null ? " [" + image.name + "]" : ""); }
		}
		public class Call {
			public string function;
			public object[] args;
			public override string ToString() { return function + "(" + string.Join(", ", args) + ")"; }
		}

		internal static readonly List<GameObject> world = new List<GameObject>();
		internal static readonly List<Component> live = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static float fixedTime;

		/// <summary>What the last frame's OnGUI drew, in order: the screen.</summary>
		public static readonly List<Draw> Drawn = new List<Draw>();
		/// <summary>Levels asked for by Application.LoadLevel and LoadLevelAdditive.</summary>
		public static readonly List<int> Levels = new List<int>();
		public static readonly List<int> AdditiveLevels = new List<int>();
		/// <summary>Calls to the hosting web page through Application.ExternalCall.</summary>
		public static readonly List<Call> Calls = new List<Call>();
		/// <summary>Every sound started by AudioSource.Play, by clip name (or the object's name).</summary>
		public static readonly List<string> Sounds = new List<string>();
		/// <summary>How far every level has streamed, 0 to 1, for Application.GetStreamProgressForLevel.</summary>
		public static float StreamProgress = 1f;

		public static void Reset() {
			// the last run's objects go quietly, whatever their teardown messages throw
			ThrowErrors = false;
			foreach (GameObject go in world.ToArray()) DestroyNow(go);
			world.Clear();
			live.Clear();
			destroyQueue.Clear();
			Drawn.Clear();
			Levels.Clear();
			AdditiveLevels.Clear();
			Calls.Clear();
			Sounds.Clear();
			fixedTime = 0f;
			StreamProgress = 1f;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			AudioListener.volume = 1f;
			RenderSettings.Reset();
			Random.seed = 0;
		}

		public static void Frames(int n, float dt = 1f / 60f) { for (int i = 0; i < n; i++) Frame(dt); }

		public static void Frame(float dt = 1f / 60f) {
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (Behaviour m in Running()) {
				// one switched off by an earlier Start this frame waits, as in Unity, until it is on again
				if (m.started || !m.enabled || !m.gameObject.active) continue;
				m.started = true;
				Send(m, "Start");
			}
			float frameDelta = Time.deltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time) {
				fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Behaviour m in Running()) if (m.started) Send(m, "FixedUpdate");
			}
			Time.deltaTime = frameDelta;
			foreach (Behaviour m in Running()) if (m.started) Send(m, "Update");
			foreach (MonoBehaviour m in Running().OfType<MonoBehaviour>()) {
				foreach (KeyValuePair<string, float> due in m.invokes.Where(i => i.Value <= Time.time).ToArray()) {
					m.invokes.Remove(due);
					Send(m, due.Key);
				}
			}
			foreach (Animation a in Running().OfType<Animation>()) a.Animate();
			foreach (Behaviour m in Running()) if (m.started) Send(m, "LateUpdate");
			Drawn.Clear();
			GUI.BeginFrame();
			foreach (Behaviour m in Running()) if (m.started) Send(m, "OnGUI");
			Input.EndFrame();
			EndOfFrame();
		}

		/// <summary>The physics engine's part: OnTriggerEnter, OnTriggerExit, OnControllerColliderHit and the like.</summary>
		public static void SendPhysics(GameObject go, string message, object arg) {
			foreach (Component c in go.components.ToArray()) {
				Behaviour b = c as Behaviour;
				if (b == null || b.enabled) Send(c, message, arg);
			}
		}

		static List<Behaviour> Running() {
			return live.OfType<Behaviour>().Where(m => !m.destroyed && m.enabled && m.gameObject.active).ToList();
		}

		internal static void EndOfFrame() {
			while (destroyQueue.Count > 0) {
				Object[] due = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o) {
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.SetParent(null);
				go.destroyed = true;
				world.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null) {
				if (comp.gameObject.active && comp is Behaviour && ((Behaviour)comp).enabled) Send(comp, "OnDisable");
				Send(comp, "OnDestroy");
				comp.destroyed = true;
				live.Remove(comp);
				if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		// Application.LoadLevel: what was not kept goes, what was kept hears OnLevelWasLoaded.
		internal static void LoadLevel(int level) {
			Levels.Add(level);
			foreach (GameObject go in world.ToArray()) if (go.transform.parent == null && !go.keep) DestroyNow(go);
			foreach (Component c in live.ToArray()) Send(c, "OnLevelWasLoaded", level);
		}

		internal static void Register(Component c) { live.Add(c); }

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// Unity's messages are found by name whatever their access, on the class or its bases.
		internal static void Send(Component c, string message, params object[] args) {
			if (c.destroyed) return;
			MethodInfo m = Method(c.GetType(), message);
			if (m == null) return;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			if (pass != null && pass.Length != m.GetParameters().Length) return;
			try {
				object result = m.Invoke(c, pass);
				System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
				if (routine != null) while (routine.MoveNext()) { }
			}
			catch (TargetInvocationException e) {
				Debug.LogError(c.GetType().Name + "." + message + ": " + e.InnerException);
				if (ThrowErrors) throw e.InnerException;
			}
		}

		/// <summary>When set (tests), an exception in a message is thrown on instead of only logged.</summary>
		public static bool ThrowErrors;

		static MethodInfo Method(Type type, string name) {
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(mi => mi.Name == name);
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		internal static IEnumerable<FieldInfo> Fields(Type type) {
			for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		internal static Type FindType(string name) {
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}
	}
}
