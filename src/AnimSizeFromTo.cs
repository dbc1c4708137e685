/*
 * Scales a GuiObject, and each child when it is a container, between OutScale and InScale around
 * each object's pivot, driven by the tween value of the GuiAnimation base. In and Out choose which
 * scale is the start and which the end, then start the tween. Reset pins both ends to OutScale, so
 * Update holds the out size whatever the value.
 */
using UnityEngine;

public class AnimSizeFromTo : GuiAnimation {
	
	public Vector2		InScale;
	public Vector2		OutScale;
	
	float xScaleStart;
	float xScaleEnd;
	float yScaleStart;
	float yScaleEnd;
	
	public override void GuiAnimation_Awake() { GuiAnimation_Reset(); }
	
	public override void GuiAnimation_Reset() {
		xScaleEnd = xScaleStart = OutScale.x;
		yScaleEnd = yScaleStart = OutScale.y;
	}
	
	public override void GuiAnimation_Update() {
		
		// Linear blend of start and end by value; e.g. start 0.5, end 1 and value 0.5 give a scale
		// of 0.75.
		float xScale = xScaleStart + value * (xScaleEnd - xScaleStart);
		float yScale = yScaleStart + value * (yScaleEnd - yScaleStart);

		// The pivot point stays in place: base_x 100, pivot.x 50 and scale 0.5 give x = 150 - 25 =
		// 125, with half of base_width. Each term is cut to int on its own.
		m_GuiObject.x = (int)(m_GuiObject.base_x + m_GuiObject.base_pivot.x);
		m_GuiObject.x -= (int)(m_GuiObject.base_pivot.x * xScale);
		m_GuiObject.y = (int)(m_GuiObject.base_y + m_GuiObject.base_pivot.y);
		m_GuiObject.y -= (int)(m_GuiObject.base_pivot.y * yScale);
		m_GuiObject.width = (int)(m_GuiObject.base_width * xScale);
		m_GuiObject.height = (int)(m_GuiObject.base_height * yScale);
		
		if(IsContainer()) {
			foreach(GuiObject go in m_Container.Children) {
				go.x = (int)(go.base_x + go.base_pivot.x);
				go.x -= (int)(go.base_pivot.x * xScale);
				go.y = (int)(go.base_y + go.base_pivot.y);
				go.y -= (int)(go.base_pivot.y * yScale);
				go.width = (int)(go.base_width * xScale);
				go.height = (int)(go.base_height * yScale);
			}
		}
	}
	
	public override void GuiAnimation_In() {
		xScaleStart = OutScale.x;
		yScaleStart = OutScale.y;
		
		xScaleEnd = InScale.x;
		yScaleEnd = InScale.y;
		start();
	}
	
	public override void GuiAnimation_Out() {
		xScaleStart = InScale.x;
		yScaleStart = InScale.y;
		
		xScaleEnd = OutScale.x;
		yScaleEnd = OutScale.y;
		start();
	}
	
}
