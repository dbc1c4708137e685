/*
 * Turns a button into an on/off switch: each MouseUp flips toggled, and the normal and hover style
 * states are swapped to match.
 */
using UnityEngine;

public class GuiToggle : GuiButton
{
	public bool toggled;

	public GUIStyleState normalNotToggled;
	public GUIStyleState hoverNotToggled;

	public GUIStyleState normalToggled;
	public GUIStyleState hoverToggled;

	public event ToggleEventHandler ToggleEvent;
	
	protected override void Start()
	{
		base.Start();
		// Subscribes after base.Start, so the toggle logic runs among the MouseEvent handlers.
		MouseEvent += new MouseEventHandler(DoToggleLogic);
		if (toggled)
		{
			GUIStyle.normal = normalToggled;
			GUIStyle.hover = hoverToggled;
		}
		else
		{
			GUIStyle.normal = normalNotToggled;
			GUIStyle.hover = hoverNotToggled;
		}
	}

	public void Toggle(bool value)
	{
		// Subscribers hear the new value before toggled and the styles change, so reading toggled
		// inside a handler still gives the old value.
		if (ToggleEvent != null)
		{
			ToggleEvent(this, value);
		}
		// Assigns value to toggled and branches on the result.
		if(toggled = value)
		{
			GUIStyle.normal = normalToggled;
			GUIStyle.hover = hoverToggled;
		}
		else
		{
			GUIStyle.normal = normalNotToggled;
			GUIStyle.hover = hoverNotToggled;
		}
	}

	private void DoToggleLogic(object sender, MouseEventArgs me)
	{
		if (me.Type == MouseInteraction.MouseUp)
		{
			Toggle(!toggled);
		}
    }
}
