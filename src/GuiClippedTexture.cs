using UnityEngine;

/// <summary>
/// Holds a texture and a mask rectangle that outside scripts can read or set by GameObject.
/// </summary>
public class GuiClippedTexture : GuiObject {

	public	Texture2D	texture;
	public	bool		maskGuide;
	public	Rect		maskRect;
	
	Rect tempClip;
	Rect tempClipChild;
	
	// helper function for resizing masks from external scripts
	// given a gameObject and a target rect, resizes the mask
	public static void SetMaskRect(GameObject go, Rect r) {
		
		GuiClippedTexture cm = (GuiClippedTexture)go.GetComponent(typeof(GuiClippedTexture));
		// Does nothing when the object has no GuiClippedTexture.
		if(!cm)
			return;
		
		cm.maskRect = r;
	}
	
	public static Rect GetMaskRect(GameObject go) {
		GuiClippedTexture cm = (GuiClippedTexture)go.GetComponent(typeof(GuiClippedTexture));
		// An object without the component reports an empty rect.
		if(!cm)
			return new Rect(0,0,0,0);
			
		return cm.maskRect;
	}
	
	protected virtual void Awake() {
		// Zero width or height means take the size from the texture.
		if(texture != null){
			if(width == 0) 
				width = texture.width;
			if(height == 0) 
				height = texture.height;
		}
	}
	
}
