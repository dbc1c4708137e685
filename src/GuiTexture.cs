/*
 * Draws a texture stretched to finalRect and derives the element's size from the texture and
 * scale.
 */
using UnityEngine;

public class GuiTexture : GuiObject
{
	public Texture2D texture;

	protected virtual void Awake()
	{
		if (texture != null)
		{
            // A zero size is filled from the texture's pixel size, so a nonzero authored size
            // wins.
            if (width == 0)
            {
                width = texture.width;
            }
			if ( height == 0)
			{
				height = texture.height;
			}

		}
	}

	public override void UpdateSize()
	{
		// A 64 × 32 texture with scale (1.5, 2) gives 96 × 64. Without a texture, the current size
		// is scaled, so repeated calls compound.
		if (texture != null)
		{
			base_width = (int)(texture.width * scale.x);
			base_height = (int)(texture.height * scale.y);
		}
		else
		{
			base_width = (int)(width * scale.x);
			base_height = (int)(height * scale.y);
		}
		width = base_width;
		height = base_height;
		finalRect.width = base_width;
		finalRect.height = base_height;
	}

	public void SetTexture(Texture2D tex)
	{
		// tex must not be null, since its size is read at once.
		texture = tex;
		base_width = (int)(texture.width * scale.x);
		base_height = (int)(texture.height * scale.y);
		width = base_width;
		height = base_height;
		finalRect.width = base_width;
		finalRect.height = base_height;
	}

	public override void GuiDraw()
	{
		base.GuiDraw();
		if (texture != null)
		{
			GUI.DrawTexture(finalRect, texture);
		}
	}

}
