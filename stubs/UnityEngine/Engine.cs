// Stand-in for the Unity engine: time, input, application, screen, saved prefs, resources, physics queries,
// logging and the attributes the game's classes carry. The host (Host, a test or the example) sets input and
// reads what the game asked for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class Time {
		public static float time;
		public static float deltaTime;
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float realtimeSinceStartup;

		internal static void Advance(float dt) {
			realtimeSinceStartup += dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; }
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape }

	// Input is a device the host sets: keys, buttons and axes by name, the mouse, and typed text.
	public static class Input {
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouse = new bool[3], mouseBefore = new bool[3];
		static Vector3 m_MousePosition;
		static string typed = "", typedNext = "";

		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetMouse(float x, float y) { m_MousePosition = new Vector3(x, y, 0f); }
		public static void SetMouseButton(int button, bool down) { mouse[button] = down; }
		public static void Type(string text) { typedNext += text; }

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetButtonDown(string name) { return buttons.Contains(name) && !buttonsBefore.Contains(name); }
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
		public static bool GetMouseButton(int button) { return mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return mouse[button] && !mouseBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !mouse[button] && mouseBefore[button]; }
		public static Vector3 mousePosition { get { return m_MousePosition; } }
		public static string inputString { get { return typed; } }
		public static bool anyKeyDown {
			get { return typed.Length > 0 || keys.Except(keysBefore).Any() || buttons.Except(buttonsBefore).Any() || Enumerable.Range(0, 3).Any(GetMouseButtonDown); }
		}

		internal static void BeginFrame() { typed = typedNext; typedNext = ""; }
		internal static void EndFrame() {
			keysBefore.Clear(); keysBefore.UnionWith(keys);
			buttonsBefore.Clear(); buttonsBefore.UnionWith(buttons);
			Array.Copy(mouse, mouseBefore, 3);
			typed = "";
		}
		internal static void Reset() {
			keys.Clear(); keysBefore.Clear(); buttons.Clear(); buttonsBefore.Clear(); axes.Clear();
			Array.Clear(mouse, 0, 3); Array.Clear(mouseBefore, 0, 3);
			m_MousePosition = Vector3.zero;
			typed = typedNext = "";
		}
	}

	public static class Screen {
		public static int width = 688;
		public static int height = 375;
		public static bool fullScreen;
		public static bool showCursor = true;
		internal static void Reset() { width = 688; height = 375; fullScreen = false; showCursor = true; }
	}

	public static class Application {
		public static bool isEditor;
		public static bool isPlaying = true;
		public static int targetFrameRate = -1;
		public static int loadedLevel;

		public static void LoadLevel(int level) { loadedLevel = level; Host.LoadLevel(level); }
		public static void LoadLevelAdditive(int level) { Host.AdditiveLevels.Add(level); }
		// every level counts as streamed as far as the host says (fully, unless set)
		public static float GetStreamProgressForLevel(int level) { return Host.StreamProgress; }
		public static bool CanStreamedLevelBeLoaded(int level) { return Host.StreamProgress >= 1f; }
		// stands in for the hosting web page: each call is recorded for the host and logged
		public static void ExternalCall(string functionName, params object[] args) {
			Host.Calls.Add(new Host.Call { function = functionName, args = args });
			Debug.Log("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
		}
		internal static void Reset() { isEditor = false; isPlaying = true; targetFrameRate = -1; loadedLevel = 0; }
	}

	// PlayerPrefs keeps its keys in memory and in a plain file (one "key=value" a line) at Path.
	public static class PlayerPrefs {
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string m_Path;

		/// <summary>The file the prefs are read from and saved to; null keeps them in memory only.</summary>
		public static string Path {
			get { return m_Path; }
			set {
				m_Path = value;
				values.Clear();
				if (value != null && File.Exists(value))
					foreach (string line in File.ReadAllLines(value)) {
						int eq = line.IndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
					}
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; return values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
		public static void Save() {
			if (m_Path != null) File.WriteAllLines(m_Path, values.Select(p => p.Key + "=" + p.Value));
		}
		internal static void Reset() { m_Path = null; values.Clear(); }
	}

	public class TextAsset : Object {
		public string text;
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	// Resources: text files under the Resources folder beside the game's assembly; anything else is a blank
	// placeholder of the asked type named after the path (missing art).
	public static class Resources {
		public static string Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type) {
			string dir = System.IO.Path.Combine(Folder, System.IO.Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, System.IO.Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
			return Placeholder(path, type == typeof(Object) ? typeof(Texture2D) : type);
		}
		// the files of a folder, each as a placeholder of the asked type
		public static Object[] LoadAll(string path, Type type) {
			string dir = System.IO.Path.Combine(Folder, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).OrderBy(f => f).Select(f => Placeholder(System.IO.Path.GetFileNameWithoutExtension(f), type)).ToArray();
		}
		static Object Placeholder(string path, Type type) {
			if (type == typeof(GameObject)) return null;
			Object o = (Object)Activator.CreateInstance(type);
			o.name = System.IO.Path.GetFileName(path);
			return o;
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void Break() { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	// Physics is not simulated: the host sends trigger messages. Rays and CharacterController.Move meet the
	// enabled box colliders of active objects.
	public static class Physics {
		// the nearest box collider on a layer of the mask that the ray meets within distance
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			float t;
			Vector3 point, normal;
			foreach (BoxCollider box in Colliders(layerMask))
				if (box.Entered(origin, direction.normalized, out t, out point, out normal) && t <= distance && (hit.collider == null || t < hit.distance))
					hit = new RaycastHit { point = point, normal = normal, distance = t, collider = box };
			return hit.collider != null;
		}
		internal static IEnumerable<BoxCollider> Colliders(int layerMask) {
			return Host.live.OfType<BoxCollider>().Where(c => c.enabled && c.gameObject.active && (layerMask & (1 << c.gameObject.layer)) != 0).ToList();
		}
		public static void IgnoreCollision(Collider a, Collider b) { }
	}

	public static class Gizmos {
		public static Color color;
		public static Matrix4x4 matrix;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawSphere(Vector3 c, float r) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawIcon(Vector3 c, string name) { }
		public static void DrawFrustum(Vector3 c, float fov, float maxRange, float minRange, float aspect) { }
	}

	public static class RenderSettings {
		public static Material skybox;
		public static Color fogColor;
		public static Color ambientLight;
		public static bool fog;
		internal static void Reset() { skybox = null; fogColor = ambientLight = new Color(0f, 0f, 0f, 1f); fog = false; }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEditor {
	// The editor's API: three authoring components import it and use nothing from it. A namespace needs a type
	// to exist, so it holds this empty one.
	public static class StandIn { }
}
