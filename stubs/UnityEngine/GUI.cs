// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is rendered: each call records what it drew
// (kind, rect with the group offsets, text, image) in Host.Drawn, which is the screen the host reads. Buttons
// and sliders answer the host's mouse (Input): a click is the mouse going up inside them that frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState {
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public int fontSize;
		public TextAnchor alignment;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			normal = other.normal; hover = other.hover; fontSize = other.fontSize; alignment = other.alignment;
		}

		// Text is measured as if every character were half the font size wide (12 points unless set).
		public Vector2 CalcSize(GUIContent content) {
			float size = fontSize > 0 ? fontSize : 12;
			return new Vector2((content.text ?? "").Length * size * 0.5f, size * 1.25f);
		}
	}

	public class GUIContent {
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	// a skin's styles by name, each made on first use
	public class GUISkin : Object {
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
		public GUIStyle GetStyle(string styleName) {
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s)) styles[styleName] = s = new GUIStyle();
			return s;
		}
	}

	public class Event {
		public Vector2 mousePosition;
		public static Event current;
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			Matrix4x4 toPivot = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			Matrix4x4 back = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			GUI.matrix = toPivot * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), new Vector3(1f, 1f, 1f)) * back * GUI.matrix;
		}
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static int depth;
		static GUISkin m_Skin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static string nextControlName, focused;

		public static GUISkin skin {
			get { if (m_Skin == null) m_Skin = new GUISkin { name = "Default" }; return m_Skin; }
			set { m_Skin = value; }
		}

		internal static Vector2 GroupOffset { get { return groups.Count > 0 ? groups.Peek() : Vector2.zero; } }

		internal static void BeginFrame() {
			matrix = Matrix4x4.identity;
			color = new Color(1f, 1f, 1f, 1f);
			depth = 0;
			groups.Clear();
			Vector3 m = Input.mousePosition;
			Event.current = new Event { mousePosition = new Vector2(m.x, Screen.height - m.y) };
		}
		internal static void Reset() {
			m_Skin = null;
			focused = nextControlName = null;
			BeginFrame();
			Event.current = null;
		}

		static Rect Record(string kind, Rect r, string text, Texture image) {
			Vector2 o = GroupOffset;
			Rect screen = new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
			Host.Drawn.Add(new Host.Draw { kind = kind, rect = screen, text = text, image = image });
			nextControlName = null;
			return screen;
		}

		// the mouse in the coordinates of the current matrix
		static Vector3 Mouse() {
			Vector3 m = Input.mousePosition;
			return matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0f));
		}
		static bool MouseIn(Rect screen) { Vector3 p = Mouse(); return screen.Contains(new Vector2(p.x, p.y)); }
		static bool Clicked(Rect screen) { return Input.GetMouseButtonUp(0) && MouseIn(screen); }

		public static void Label(Rect r, string text) { Record("Label", r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, null); }
		public static void Label(Rect r, Texture image) { Record("Label", r, null, image); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", r, null, image); }

		public static void Box(Rect r, string text) { Record("Box", r, text, null); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, null); }

		public static bool Button(Rect r, string text) { return Clicked(Record("Button", r, text, null)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(Record("Button", r, text, null)); }


		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, null, image); }

		// A text field takes the typed text while it has the focus.
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text, -1, style); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style) {
			bool hasFocus = nextControlName != null && nextControlName == focused;
			Record("TextField", r, text, null);
			if (!hasFocus || Input.inputString.Length == 0) return text;
			string result = (text ?? "") + Input.inputString;
			if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
			return result;
		}

		// The slider follows the mouse while the button is held inside it.
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			Rect screen = Record("Slider", r, value.ToString(), null);
			if (!Input.GetMouseButton(0) || !MouseIn(screen) || screen.width <= 0f) return value;
			return Mathf.Lerp(leftValue, rightValue, Mathf.Clamp01((Mouse().x - screen.x) / screen.width));
		}

		public static void BeginGroup(Rect r) { groups.Push(GroupOffset + new Vector2(r.x, r.y)); }
		public static void EndGroup() { groups.Pop(); }

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focused = name; }
	}
}
