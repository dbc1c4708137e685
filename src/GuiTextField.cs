/*
 * Draws a single-line text field at finalRect. It can add a shadow label offset underneath and a
 * length limit, and it writes edits back into text only when Editable.
 */
using UnityEngine;

public class GuiTextField : GuiObjectInteractive
{
	// Editable or only visual
	public bool Editable;

	// or Use GUISkin
	public GUISkin GUISkin;
	// or Use GUIStyle
	public GUIStyle GUIStyle;

	//TextShadow
	public bool DropShadow;

	public Color DropShadowColor;

	public int DropShadowX;

	public int DropShadowY;


	public int MaxLength;

	public bool OnlyUppercase;

	public bool PasswordField;

	//TextField text
	public string text;

	private string lockedText;

	private Color tempDropShadowColor;

	private Rect DropShadowRect;

	public override void GuiDraw()
	{
		base.GuiDraw();
		DropShadowRect.x = finalRect.x + DropShadowX;
		DropShadowRect.y = finalRect.y + DropShadowY;
		DropShadowRect.width = finalRect.width;
		DropShadowRect.height = finalRect.height;
		// With a skin set, its Label style is used and GUIStyle is ignored.
		GUI.skin = GUISkin;
		GUIStyle currentStyle;
		if (GUISkin == null)
		{
			currentStyle = GUIStyle;
		}
		else
		{
			currentStyle = GUISkin.GetStyle("Label");
		}
		if (OnlyUppercase)
		{
			text = text.ToUpper();
		}
		if (DropShadow)
		{
			// The shadow color compounds with the parent's final color, so a shadowed field needs
			// a parent container.
			tempDropShadowColor = Parent.finalColor * DropShadowColor;
			GUI.color = tempDropShadowColor;
			GUI.Label(DropShadowRect, text, currentStyle);
			GUI.color = finalColor;
		}
		// A MaxLength of 0 means no limit. A read-only field is still drawn, but the string it
		// returns is discarded, so typing never sticks.
		if (MaxLength == 0)
		{
			if (!Editable)
			{
				if (!PasswordField)
				{
					GUI.TextField(finalRect, text, currentStyle);
				}
			}
			else
			{
				if (!PasswordField)
				{
					text = GUI.TextField(finalRect, text, currentStyle);
				}
			}
		}
		else
		{
			if (!Editable)
			{
				if (!PasswordField)
				{
					GUI.TextField(finalRect, text, MaxLength, currentStyle);
				}
			}
			else
			{
				if (!PasswordField)
				{
					text = GUI.TextField(finalRect, text, MaxLength, currentStyle);
				}
			}
		}
	}
}
