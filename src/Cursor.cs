/*
 * Replaces the system pointer with a hand texture while the mouse is over any GuiButton under this
 * object, and restores it on mouse out or press.
 */
using UnityEngine;

public class Cursor : MonoBehaviour 
{
	public GuiGroup[] GrasadArray;
	public static Cursor instance;
	public Texture Hand;
	private State _state;

	private Rect posRect; 

	public enum State
	{
		Hand,
		Normal
	}

	public State state
	{
		get	{ return _state;}
		set	{ _state = value; if(value == State.Normal) Screen.showCursor = true; else Screen.showCursor = false;}
	}

	void Start()
	{
		// Records only the groups it activates, so that just those are deactivated again once
		// their buttons are hooked; unused slots stay null.
		GuiGroup[] TempArray = new GuiGroup[GrasadArray.Length];
		int tempGUICount = 0;
		state = State.Normal;

		foreach(GuiGroup G in GrasadArray)
		{
			if(!G.active)
			{
				G.gameObject.SetActiveRecursively(true);
				TempArray[tempGUICount++] = G;
				
			}
		}

		//Me pongo en mouse listeners
		foreach(GuiButton B in GetComponentsInChildren<GuiButton>())
		{
			B.MouseEvent += ChangeCursor;
		}


		foreach (GuiGroup G in TempArray) 
		{
			if(G != null)
			{
				G.gameObject.SetActiveRecursively(false);
			}
		}
	}

	void OnGUI()
	{
		if(_state == State.Hand)
		{
			posRect.x = Input.mousePosition.x;
			// Mouse input counts y from the bottom and GUI from the top, so on a 600-pixel screen
			// a mouse y of 100 becomes 500.
			posRect.y = Screen.height -(Input.mousePosition.y);
			posRect.width = Hand.width;
			posRect.height = Hand.height;
			GUI.depth = -100;
			GUI.Label(posRect, Hand);
		}
	}

	void ChangeCursor(object sender, MouseEventArgs e)
	{
		if(e.Type == MouseInteraction.MouseOver) state = State.Hand;
		else if (e.Type == MouseInteraction.MouseOut || e.Type == MouseInteraction.MouseDown) state = State.Normal; 
	}
}
