/*
 * Draws its texture at finalRect. At Awake, width and height are taken from the texture when they
 * are still zero.
 */
using UnityEngine;

public class GuiCursor : GuiObject {

	public	Texture2D	texture;
	
	protected virtual void Awake() {
		if(texture != null){
			if(width == 0) 
				width = texture.width;
			if(height == 0) 
				height = texture.height;
		} else {
			Debug.LogWarning("GuiCursor texture not properly setted");
		}
	}
		
	public override void GuiDraw() {
		
		base.GuiDraw();
		
		if(texture != null) 
			GUI.DrawTexture(finalRect, texture);
			
	}
	
}
