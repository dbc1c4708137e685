using UnityEngine;

// Test helper: a visible GUI root with its parameters, and widgets placed as a scene places them.
static class GuiScene
{
	public static GameObject Root(string name)
	{
		GameObject root = new GameObject(name);
		GuiRoot gui = root.AddComponent<GuiRoot>();
		gui.visible = true; gui.color = Color.white;
		root.AddComponent<GuiParameters>();
		return root;
	}

	public static T Widget<T>(string name, int x, int y, int w, int h, Transform parent) where T : GuiObject
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		T o = go.AddComponent<T>();
		o.x = x; o.y = y; o.width = w; o.height = h;
		o.color = Color.white; o.visible = true;
		return o;
	}
}
