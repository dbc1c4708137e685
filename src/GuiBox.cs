/*
 * Draws text in a GUI.Box at finalRect, styled by the skin's Box style when a GUISkin is set and
 * by GUIStyle otherwise.
 */
using UnityEngine;

public class GuiBox : GuiObject {
	
	public GUISkin			GUISkin;
	public GUIStyle			GUIStyle;
	public string			text;
	
	public override void GuiDraw() {
		base.GuiDraw();
		
		// evaluates which style to use
		GUIStyle style;
		
		if(GUISkin == null) 
			style = GUIStyle;
		else 
			style = GUISkin.GetStyle("Box");
		
		if(visible) 
			GUI.Box(finalRect, text, style);

	}
	
	public override void UpdateSize() {
		// Each call scales again: a width of 100 at scale 0.5 gives 50, then 25.
		base_width = (int)(width * scale.x);
		base_height = (int)(height * scale.y);
		width = base_width;
		height = base_height;
		finalRect.width = base_width;
		finalRect.height = base_height;
	}
}
