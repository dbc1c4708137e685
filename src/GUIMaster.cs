/*
 * Wires the three selection groups into a wizard: Awake finds children named NextButton and
 * PrevButton and hooks them to handlers that, on mouse down, show exactly one group. The board
 * group's Next button loads the loader scene. A static flag makes the first Awake of the session
 * open at avatar selection, and every later one reopen at track selection.
 */
using UnityEngine;

public class GUIMaster : MonoBehaviour 
{
	public GuiGroup avatarSelection;
	public GuiGroup trackSelection;
	public GuiGroup boardSelection;
	
	/// <summary>
	/// Static, so it survives scene reloads; it is true only until the first Awake.
	/// </summary>
	private static bool firstGame = true;
	public void Awake()
	{
		// Buttons are matched only by object name, so every descendant called NextButton in this
		// group is hooked.
		foreach(Transform t in avatarSelection.gameObject.GetComponentsInChildren (typeof(Transform)))
		{
			if(t.name == "NextButton")
			{
				GuiButton g = t.GetComponent(typeof(GuiButton)) as GuiButton;
				g.MouseEvent += ToTrackSelection;
			}
		}
		
		foreach(Transform t in trackSelection.gameObject.GetComponentsInChildren (typeof(Transform)))
		{
			if(t.name == "PrevButton")
			{
				GuiButton g = t.GetComponent(typeof(GuiButton)) as GuiButton;
				g.MouseEvent += ToAvatarSelection;
			}
			if(t.name == "NextButton")
			{
				GuiButton g = t.GetComponent(typeof(GuiButton)) as GuiButton;
				g.MouseEvent += ToBoardSelection;
			}
		}
		
		foreach(Transform t in boardSelection.gameObject.GetComponentsInChildren (typeof(Transform)))
		{
			if(t.name == "PrevButton")
			{
				GuiButton g = t.GetComponent(typeof(GuiButton)) as GuiButton;
				g.MouseEvent += ToTrackSelection;
			}
			if(t.name == "NextButton")
			{
				GuiButton g = t.GetComponent(typeof(GuiButton)) as GuiButton;
				g.MouseEvent += StartGame;
			}
		}

		if(firstGame)
		{
			avatarSelection.visible = true;
			trackSelection.visible = false;
			firstGame = false;
		}
		else
		{
			avatarSelection.visible = false;
			trackSelection.visible = true;
		}
		boardSelection.visible = false;
	}
	
	public void ToAvatarSelection(object sender, MouseEventArgs mEvent )
	{
		if(mEvent.Type == MouseInteraction.MouseDown)
		{
			avatarSelection.visible = true;
			trackSelection.visible = false;
			boardSelection.visible = false;
		}
	}
	public void ToTrackSelection(object sender, MouseEventArgs mEvent )
	{
		if(mEvent.Type == MouseInteraction.MouseDown)
		{
			avatarSelection.visible = false;
			trackSelection.visible = true;
			boardSelection.visible = false;
		}
	}
	public void ToBoardSelection(object sender, MouseEventArgs mEvent )
	{
		if(mEvent.Type == MouseInteraction.MouseDown)
		{
			avatarSelection.visible = false;
			trackSelection.visible = false;
			boardSelection.visible = true;
		}
	}


	/// <summary>
	/// Board selection stays visible while the loader scene loads.
	/// </summary>
	public void StartGame(object sender, MouseEventArgs mEvent )
	{
		if(mEvent.Type == MouseInteraction.MouseDown)
		{
			avatarSelection.visible = false;
			trackSelection.visible = false;
			boardSelection.visible = true;
			Debug.Log ("startGame");
			Application.LoadLevel((int)Levels.LOADER);
		}
	}
}
