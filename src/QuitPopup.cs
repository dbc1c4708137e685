/*
 * Handles the quit confirmation. Yes returns Options to the game state and loads the menu scene,
 * No hides this popup and shows the pause screen again, and the popup also hides itself when
 * Options raises GameResumed.
 */
using UnityEngine;

public class QuitPopup : MonoBehaviour	
{
	public GuiButton yesButton;
	public GuiButton noButton;
	public PauseManager pauseScreen;
	
	void Start()
	{
		yesButton.MouseEvent += OnYes;
		noButton.MouseEvent += OnNo;
		Options.instance.GameResumed += HideMe;
	}

	void OnYes(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			Options.state = Options.State.Game;
			Application.LoadLevel((int)Levels.MENU);
		}
	}
	void OnNo(object sender, MouseEventArgs me) 
	{ 
		if(me.Type == MouseInteraction.MouseDown)
		{
			HideMe(sender);
			pauseScreen.GetComponent<GuiGroup>().visible = true;
		}
	}
	
	void HideMe(object sender)
	{
		GetComponent<GuiGroup>().visible = false;
	}
}
