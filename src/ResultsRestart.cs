/*
 * Reloads the base level when the attached GuiButton is pressed, restarting play; other mouse
 * events are ignored.
 */
using UnityEngine;

public class ResultsRestart : MonoBehaviour 
{
	GuiButton restartButton;
	
	// Use this for initialization
	void Start () 
	{
		restartButton = GetComponent<GuiButton>();
		restartButton.MouseEvent += OnRestart;
		
	} 
	
	void OnRestart(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			Application.LoadLevel((int)Levels.BASE_LEVEL);
		}
		
	}
}
