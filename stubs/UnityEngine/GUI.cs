// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is rendered: each call records what it drew
// (kind, rect with the group offsets, text, image) in Host.Drawn, which is the screen the host reads. Buttons
// and toggles answer the host's mouse (Input): a click is the mouse going up inside them that frame.
using System.Collections.Generic;

namespace UnityEngine {

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
	public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
	public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout }

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor = new Color(0f, 0f, 0f, 1f);
	}

	public class RectOffset {
		public int left, right, top, bottom;
	}

	public class GUIStyle {
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public float fixedWidth;
		public float fixedHeight;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) {
			name = other.name;
			normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
			wordWrap = other.wordWrap; padding = other.padding; margin = other.margin;
			fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}
		public static GUIStyle none { get { return new GUIStyle(); } }

		// Text is measured as if every character were half the font size wide (12 points unless set).
		public Vector2 CalcSize(GUIContent content) {
			float size = fontSize > 0 ? fontSize : 12;
			string text = content.text ?? "";
			return new Vector2(text.Length * size * 0.5f + padding.left + padding.right, size * 1.25f + padding.top + padding.bottom);
		}
	}

	public class GUIContent {
		public string text;
		public Texture image;
		public string tooltip;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUISkin : Object {
		public Font font;
		public GUIStyle box = new GUIStyle { name = "Box" };
		public GUIStyle label = new GUIStyle { name = "Label" };
		public GUIStyle button = new GUIStyle { name = "Button" };
		public GUIStyle toggle = new GUIStyle { name = "Toggle" };
		public GUIStyle textField = new GUIStyle { name = "TextField" };
		public GUIStyle textArea = new GUIStyle { name = "TextArea" };
		public GUIStyle horizontalSlider = new GUIStyle { name = "HorizontalSlider" };
		public GUIStyle horizontalSliderThumb = new GUIStyle { name = "HorizontalSliderThumb" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName) {
			foreach (GUIStyle s in new[] { box, label, button, toggle, textField, textArea, horizontalSlider, horizontalSliderThumb })
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles) if (s.name == styleName) return s;
			return new GUIStyle { name = styleName };
		}
	}

	public class Event {
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public int button;
		public KeyCode keyCode;
		public static Event current;
		public void Use() { }
	}

	public static class GUIUtility {
		public static int hotControl;
		public static int keyboardControl;
		public static void RotateAroundPivot(float angle, Vector2 pivot) {
			Matrix4x4 toPivot = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			Matrix4x4 back = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, new Vector3(1f, 1f, 1f));
			GUI.matrix = toPivot * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), new Vector3(1f, 1f, 1f)) * back * GUI.matrix;
		}
		public static Vector2 GUIToScreenPoint(Vector2 p) { return p + GUI.GroupOffset; }
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p - GUI.GroupOffset; }
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = new Color(1f, 1f, 1f, 1f);
		public static Color backgroundColor = new Color(1f, 1f, 1f, 1f);
		public static Color contentColor = new Color(1f, 1f, 1f, 1f);
		public static int depth;
		public static bool enabled = true;
		public static bool changed;
		public static string tooltip = "";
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
			color = backgroundColor = contentColor = new Color(1f, 1f, 1f, 1f);
			depth = 0;
			groups.Clear();
			Vector3 m = Input.mousePosition;
			EventType type = Input.GetMouseButtonDown(0) ? EventType.MouseDown : Input.GetMouseButtonUp(0) ? EventType.MouseUp : Input.GetMouseButton(0) ? EventType.MouseDrag : EventType.Repaint;
			Event.current = new Event { type = type, mousePosition = new Vector2(m.x, Screen.height - m.y) };
		}
		internal static void Reset() {
			m_Skin = null;
			focused = nextControlName = null;
			GUIUtility.hotControl = GUIUtility.keyboardControl = 0;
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
		static bool MouseIn(Rect screen) {
			Vector3 m = Input.mousePosition;
			Vector3 p = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0f));
			return screen.Contains(new Vector2(p.x, p.y));
		}
		static bool Clicked(Rect screen) { return enabled && Input.GetMouseButtonUp(0) && MouseIn(screen); }

		public static void Label(Rect r, string text) { Record("Label", r, text, null); }
		public static void Label(Rect r, string text, GUIStyle style) { Record("Label", r, text, null); }
		public static void Label(Rect r, Texture image) { Record("Label", r, null, image); }
		public static void Label(Rect r, Texture image, GUIStyle style) { Record("Label", r, null, image); }
		public static void Label(Rect r, GUIContent content) { Record("Label", r, content.text, content.image); }
		public static void Label(Rect r, GUIContent content, GUIStyle style) { Record("Label", r, content.text, content.image); }

		public static void Box(Rect r, string text) { Record("Box", r, text, null); }
		public static void Box(Rect r, string text, GUIStyle style) { Record("Box", r, text, null); }
		public static void Box(Rect r, Texture image) { Record("Box", r, null, image); }
		public static void Box(Rect r, Texture image, GUIStyle style) { Record("Box", r, null, image); }

		public static bool Button(Rect r, string text) { return Clicked(Record("Button", r, text, null)); }
		public static bool Button(Rect r, string text, GUIStyle style) { return Clicked(Record("Button", r, text, null)); }
		public static bool Button(Rect r, Texture image) { return Clicked(Record("Button", r, null, image)); }
		public static bool Button(Rect r, Texture image, GUIStyle style) { return Clicked(Record("Button", r, null, image)); }
		public static bool Button(Rect r, GUIContent content, GUIStyle style) { return Clicked(Record("Button", r, content.text, content.image)); }

		public static bool Toggle(Rect r, bool value, string text) { return Toggle(r, value, text, null); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) {
			bool clicked = Clicked(Record("Toggle", r, text, null));
			if (clicked) changed = true;
			return clicked ? !value : value;
		}

		public static void DrawTexture(Rect r, Texture image) { Record("Texture", r, null, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode) { Record("Texture", r, null, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend) { Record("Texture", r, null, image); }
		public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float imageAspect) { Record("Texture", r, null, image); }

		// A text field takes the typed text while it has the focus.
		public static string TextField(Rect r, string text) { return TextField(r, text, -1, null); }
		public static string TextField(Rect r, string text, GUIStyle style) { return TextField(r, text, -1, style); }
		public static string TextField(Rect r, string text, int maxLength) { return TextField(r, text, maxLength, null); }
		public static string TextField(Rect r, string text, int maxLength, GUIStyle style) {
			bool hasFocus = nextControlName != null && nextControlName == focused;
			Record("TextField", r, text, null);
			if (!hasFocus || Input.inputString.Length == 0) return text;
			string result = (text ?? "") + Input.inputString;
			if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
			changed = true;
			return result;
		}
		public static string PasswordField(Rect r, string password, char maskChar) { Record("PasswordField", r, new string(maskChar, (password ?? "").Length), null); return password; }
		public static string PasswordField(Rect r, string password, char maskChar, int maxLength, GUIStyle style) { return PasswordField(r, password, maskChar); }

		// The slider follows the mouse while the button is held inside it.
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue) { return HorizontalSlider(r, value, leftValue, rightValue, null, null); }
		public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) {
			Rect screen = Record("Slider", r, value.ToString(), null);
			if (!enabled || !Input.GetMouseButton(0) || !MouseIn(screen) || screen.width <= 0f) return value;
			Vector3 m = Input.mousePosition;
			float x = matrix.inverse.MultiplyPoint3x4(new Vector3(m.x, Screen.height - m.y, 0f)).x;
			changed = true;
			return Mathf.Lerp(leftValue, rightValue, Mathf.Clamp01((x - screen.x) / screen.width));
		}

		public static void BeginGroup(Rect r) { groups.Push(GroupOffset + new Vector2(r.x, r.y)); }
		public static void BeginGroup(Rect r, GUIStyle style) { BeginGroup(r); }
		public static void EndGroup() { groups.Pop(); }

		public static void SetNextControlName(string name) { nextControlName = name; }
		public static void FocusControl(string name) { focused = name; }
		public static string GetNameOfFocusedControl() { return focused ?? ""; }
	}
}
