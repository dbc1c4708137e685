/*
 * Adds keyboard focus: focus and blur set or clear GuiParameters.focusedControl, and GuiDraw names
 * the control so GUI.FocusControl can find it.
 */
using UnityEngine;

public class GuiObjectInteractive : GuiObject
{
	public override void OnDisable()
	{
		base.OnDisable();
		if (GuiParameters.IsInitialized)
		{
			if (GuiParameters.focusedControl == this)
			{
				// A disabled control gives up focus.
				blur();
			}
		}
	}

	public virtual void OnFocus()
	{
	}
	public virtual void OnBlur()
	{
	}

	public override void GuiDraw()
	{
		base.GuiDraw();
		GUI.SetNextControlName(name);
	}

	public void focus()
	{
		GuiParameters.focusedControl = this;
	}

	public void blur()
	{
		if (GuiParameters.focusedControl == this)
		{
			GuiParameters.focusedControl = null;
		}
	}

}
