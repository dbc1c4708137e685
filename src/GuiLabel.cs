/*
 * Draws text as a GUI label at finalRect, or a texture in its place. The label is tinted by
 * finalColor, or by OverColor while the mouse is over OverParent's rectangle. Text goes through
 * SetText, which pads each character with spaces. An optional shadow copy is drawn first at an
 * offset, so the main text lands on top.
 */
using System;
using UnityEngine;

public class GuiLabel : GuiObject {
	
	public GUISkin			GUISkin;
	public GUIStyle			GUIStyle;
	
	public bool				DropShadow;
	public Color			DropShadowColor;
	public int				DropShadowX;
	public int				DropShadowY;
	
	public string			text;
	public int				SpacesBetweenCharacters;
	public Texture2D		texture;
	
	public GameObject		OverParent;
	public Color			OverColor;
	
	// private
	Color tempDropShadowColor;
	Rect DropShadowRect;
	string m_TextFinal;
	Color m_OverColor;
	bool m_Over;
	
	// helper function for setting text from outside
	public static void SetTextOn(GameObject go, string txt) {
		GuiLabel lb = (GuiLabel)go.GetComponent(typeof(GuiLabel));
		lb.SetText(txt);
	}
	
	public void SetText(string txt) {
	
		m_TextFinal = "";
		if(SpacesBetweenCharacters != 0) {
			// E.g. "ab" with 2 spaces becomes "a  b  ". Spaces follow every character, the last
			// one included.
			for(int i = 0; i < txt.Length; i++) {
				m_TextFinal = m_TextFinal + txt[i];
				for(int j = 0; j < SpacesBetweenCharacters; j++) 
					m_TextFinal = m_TextFinal + " ";
			}
		} else {
			m_TextFinal = txt;
		}
	}
	
	private void Awake() {
		m_Over = false;
		m_OverColor = OverColor;
	}
	
	public override void GuiDraw() {
		// Text is built lazily on the first draw, from the text field while nothing has been set.
		if(string.IsNullOrEmpty(m_TextFinal))
			SetText(text);

		base.GuiDraw();
		
		Color labelColor = new Color();
		labelColor.r = finalColor.r;
		labelColor.g = finalColor.g;
		labelColor.b = finalColor.b;
		labelColor.a = finalColor.a;
		
		// over
		if(MouseEnabled && OverParent != null) {
			Vector3 p = Input.mousePosition;
			// Input.mousePosition counts y from the bottom of the screen and GUI rectangles count
			// it from the top, so y is flipped.
			Vector2 mousePos = new Vector2(p.x, (Screen.height - Input.mousePosition.y));
			GuiObject parentObject = (GuiObject)OverParent.GetComponent(typeof(GuiObject));		
			// Hover is tested against the parent's rectangle, not this label's own.
			if(parentObject.finalRect.Contains(mousePos)) {
				labelColor = m_OverColor;
				// Alpha stays from finalColor, so fades still apply while the label is hovered.
				labelColor.a = finalColor.a;
			}
		}
		
		DropShadowRect.x = finalRect.x + DropShadowX;
		DropShadowRect.y = finalRect.y + DropShadowY;
		DropShadowRect.width = finalRect.width;
		DropShadowRect.height = finalRect.height;
		
		GUI.skin = GUISkin;
		
		
		// evaluates which style to use
		GUIStyle style;
		if(GUISkin == null) 
			style = GUIStyle;
		else 
			style = GUISkin.GetStyle("Label");
		
		// draws textured label
		if(texture != null) {
			// GUI.color is not set on this path, so the texture takes whatever tint GUI.color
			// already holds.
			GUI.Label(finalRect, texture, style);
		// draws text label
		} else {
		
			// evaluates styleshadow
			if(DropShadow) {
				// Colors multiply per channel: white text with a black shadow color gives black.
				// Alpha is then taken from the label, e.g. 0.5 during a fade.
				tempDropShadowColor = labelColor * DropShadowColor;
				tempDropShadowColor.a = labelColor.a;
				GUI.color = tempDropShadowColor;
				GUI.Label(DropShadowRect, m_TextFinal, style);
			}
			
			if(gameObject.name == "GUILabelSivalinga")
				Debug.Log(labelColor);
			
			GUI.color = labelColor;
			GUI.Label(finalRect, m_TextFinal, style);					
		}
	}
	
	public override void UpdateSize() {
		base_width = (int)(width * scale.x);
		base_height = (int)(height * scale.y);
		width = base_width;
		height = base_height;
		finalRect.width = base_width;
		finalRect.height = base_height;
	}
}
