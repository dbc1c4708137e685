/*
 * Sets Options.state to Pause when the attached GuiButton is pressed, ignoring every other mouse
 * event.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour 
{
	GuiButton gb;
	static bool soundDisabled = false;
	// Use this for initialization
	void Start () 
	{
		gb = GetComponent<GuiButton>();
		gb.MouseEvent += Pause;
	}
	
	void Pause(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			Options.state = Options.State.Pause;
		}
	}
}
