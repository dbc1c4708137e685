/*
 * Switches Options.state back to Game when the attached GuiButton is pressed, ignoring other mouse
 * events.
 */
using UnityEngine;

public class Resume : MonoBehaviour 
{
	GuiButton resume;
	
	// Use this for initialization
	void Start () 
	{
		resume = GetComponent<GuiButton>();
		resume.MouseEvent += OnResume;
		
	} 
	
	void OnResume(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			Options.state = Options.State.Game;
		}
		
	}
}
