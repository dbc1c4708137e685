/*
 * Draws a horizontal slider at finalRect and stores the dragged value in currentValue. It uses the
 * skin's slider and thumb styles when a GUISkin is set.
 */
using UnityEngine;

public class GuiHorizontalSlider : GuiObject {

	public GUISkin			GUISkin;
	public GUIStyle			GUISliderStyle;
	public GUIStyle			GUIThumbStyle;
	
	public float minimumValue;
	public float currentValue;
	public float maximumValue = 1.0f;
	
	public override void GuiDraw() {
		
		base.GuiDraw();
		
		GUIStyle styleSlider, styleThumb;
		
		if(GUISkin == null) { 
			styleSlider = GUISliderStyle;
			styleThumb = GUIThumbStyle;
		} else { 
			styleSlider = GUISkin.GetStyle("HorizontalSlider");
			styleThumb = GUISkin.GetStyle("HorizontalSliderThumb");
		}
		
		// While hidden, currentValue keeps its last value.
		if(visible) 
			currentValue = GUI.HorizontalSlider(finalRect, currentValue, minimumValue, maximumValue, styleSlider, styleThumb);
	}
}
