using UnityEngine;

/// <summary>
/// Draws a GUI.Button with text at finalRect, styled by the skin's Button style when a GUISkin is
/// set and by GUIStyle otherwise.
/// </summary>
public class GuiButton : GuiObject {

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
			style = GUISkin.GetStyle("Button");
		
		if(visible) 
			GUI.Button(finalRect, text, style);

	}
	
	public override void UpdateSize() {
		// Scale is written back into width, so repeated calls compound: 100 at scale 0.5 becomes
		// 50, then 25.
		base_width = (int)(width * scale.x);
		base_height = (int)(height * scale.y);
		width = base_width;
		height = base_height;
		finalRect.width = base_width;
		finalRect.height = base_height;
	}
	
}
