// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
// Only what the game calls; objects live in Host's world list and get Unity's messages from Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Stands in for Unity's object model: each new GameObject adds itself to Host's world list and
	/// starts with a Transform as its first component, and other components get Awake and OnEnable
	/// through Host.Send only while their object is active. Destroy queues objects on Host's
	/// destroy queue, and a destroyed object compares equal to null. Instantiate clones a whole
	/// branch and then points copied fields that refer into that branch at the copies.
	/// </summary>
	public class Object {
		string m_Name = "";
		internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		// Lists find and remove objects by reference, destroyed or not.
		public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Destroy takes effect at the end of the frame, as in Unity.
		public static void Destroy(Object o) { Destroy(o, 0f); }
		/// <summary>
		/// The delay t is ignored here and the object is queued for the end of the frame, unlike
		/// Unity, which destroys it only after t seconds.
		/// </summary>
		public static void Destroy(Object o, float t) { if (!IsNull(o)) Host.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.world.ToArray()) {
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }

		public static Object Instantiate(Object original) {
			GameObject go = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = go.Clone(null);
			if (original is Component) return copy.components[go.components.IndexOf((Component)original)];
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object o = Instantiate(original);
			Transform t = o is Component ? ((Component)o).transform : ((GameObject)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool m_Active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types) {
			this.name = name;
			Host.world.Add(this);
			AddComponent(typeof(Transform));
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3 activation: each object has its own flag; SetActiveRecursively sets the whole branch.
		public bool active {
			get { return m_Active; }
			set {
				if (m_Active == value) return;
				m_Active = value;
				foreach (Component c in components.ToArray()) {
					// a component added while its object was inactive wakes when the object first activates
					if (value && !c.awake) { c.awake = true; Host.Send(c, "Awake"); }
					Behaviour b = c as Behaviour;
					if (b != null && b.enabled) Host.Send(c, value ? "OnEnable" : "OnDisable");
				}
			}
		}
		public void SetActive(bool value) { active = value; }
		public void SetActiveRecursively(bool value) {
			active = value;
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(value);
		}

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if (c is Transform) return c;
			Host.Register(c);
			if (m_Active) {
				c.awake = true;
				Host.Send(c, "Awake");
				Behaviour b = c as Behaviour;
				if (b != null && b.enabled) Host.Send(c, "OnEnable");
			}
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component GetComponent(Type type) {
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string className) { Type t = Host.FindType(className); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }

		public Component GetComponentInChildren(Type type) {
			Component[] all = GetComponentsInChildren(type);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) {
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type type, bool includeInactive, List<Component> found) {
			if (!m_Active && !includeInactive) return;
			foreach (Component c in components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, found);
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.Trim('/').Split('/');
				foreach (GameObject go in Host.world) {
					if (!go.active || go.name != parts[0] || go.transform.parent != null) continue;
					Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
					if (parts.Length == 1) return go;
					if (t != null) return t.gameObject;
				}
				return null;
			}
			return Host.world.FirstOrDefault(go => go.active && go.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Host.world.FirstOrDefault(go => go.active && go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.world.Where(go => go.active && go.tag == tag).ToArray(); }


		// how the hosting page reaches a script: by object and method name
		public void SendMessage(string message, object value) { foreach (Component c in components.ToArray()) Host.Send(c, message, value); }

		// the old shortcuts
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// a copy of this object and its children, with their component fields copied and references
		// into the copied branch pointed at the copies
		internal GameObject Clone(Transform parent) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneBranch(parent, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				foreach (System.Reflection.FieldInfo f in Host.Fields(pair.Key.GetType())) {
					object v = f.GetValue(pair.Key);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped)) v = mapped;
					f.SetValue(pair.Value, v);
				}
			}
			foreach (KeyValuePair<Object, Object> pair in map) {
				Component c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				Host.Register(c);
				if (!c.gameObject.active) continue;
				c.awake = true;
				Host.Send(c, "Awake");
				if (c is Behaviour && ((Behaviour)c).enabled) Host.Send(c, "OnEnable");
			}
			return copy;
		}
		GameObject CloneBranch(Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name);
			copy.tag = tag;
			copy.layer = layer;
			copy.m_Active = m_Active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.gameObject = copy;
				cc.name = copy.name;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children) child.gameObject.CloneBranch(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awake;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject == null ? base.name : gameObject.name; } set { if (gameObject == null) base.name = value; else gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string className) { return gameObject.GetComponent(className); }
		public Component[] GetComponents(Type type) { return gameObject.GetComponents(type); }
		public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return gameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component {
		bool m_Enabled = true;
		internal bool started;
		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (gameObject != null && gameObject.active) Host.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		// Invoke runs the method after the delay, on scaled time, from the frame loop.
		public void Invoke(string methodName, float time) { invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}
}
