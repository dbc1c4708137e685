using UnityEngine;

// Some Utilities for GUI classes.
public class GuiUtils {
	//In all components of type GuiAnimation.
	public static void In(GameObject go) {
		if (go == null) return;
		// GetComponents returns only components on this object, not on its children, so nested
		// GuiAnimation components are left untouched.
		Component[] childs = go.GetComponents(typeof(GuiAnimation));
		// The foreach casts each Component to GuiAnimation; the array holds only that type, so the
		// cast cannot fail.
		foreach (GuiAnimation anim in childs) {
			anim.In();
		}
	}

	//Out all components of type GuiAnimation.
	public static void Out(GameObject go) {
		if (go == null) return;
		Component[] childs = go.GetComponents(typeof(GuiAnimation));
		foreach (GuiAnimation anim in childs) {
			anim.Out();
		}
	}

	//Restart all components of type GuiAnimation.
	public static void Restart(GameObject go) {
		if (go == null) return;
		Component[] childs = go.GetComponents(typeof(GuiAnimation));
		foreach (GuiAnimation anim in childs) {
			anim.Restart();
		}
	}

	//Changes the visibility of a GameObject that has a component of type GuiObject
	public static void SetVisible(GameObject go, bool flag)
	{
		// Unity's overloaded bool test also treats destroyed objects as missing, not just null
		// references.
		if(!go) return;
		GuiObject obj = (GuiObject)go.GetComponent(typeof(GuiObject));
		// Objects without a GuiObject component are silently ignored.
		if(!obj) return;
		obj.visible = flag;
	}

	//Changes the mouse activation of a GameObject that has a component of type GuiObject
	public static void SetMouseEnable(GameObject go, bool flag)
	{
		if(!go) return;
		GuiObject obj = (GuiObject)go.GetComponent(typeof(GuiObject));
		if(!obj) return;
		obj.MouseEnabled = flag;
	}
}
