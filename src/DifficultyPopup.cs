/*
 * Each difficulty button, on mouse down, stores its level in GameInfo, and StartGame then copies
 * the mode and track chosen in CourseSelection into GameInfo and TrackLoader before loading a
 * scene.
 */
using UnityEngine;

public class DifficultyPopup : MonoBehaviour	
{
	public GuiButton amateurButton;
	public GuiButton proButton;
	
	void Start()
	{
		amateurButton.MouseEvent += OnAmateur;
		proButton.MouseEvent += OnPro;
	}
	
	void OnAmateur(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Amateur;
			StartGame();
		}
	}
	
	void OnPro(object sender, MouseEventArgs me)	
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Pro;
			StartGame();
		}
	}
	
	void StartGame()
	{
		float progres = Application.GetStreamProgressForLevel((int)Levels.BASE_LEVEL);
		GameInfo.currentGameMode = CourseSelection.instance.GetMode();
		TrackLoader.currentLevel = (int)CourseSelection.instance.GetTrack();

		// In the editor the base level is loaded directly, while a built player goes through the
		// loader scene first.
		if(Application.isEditor)
		{
			Application.LoadLevel((int)Levels.BASE_LEVEL);
		}
		else
		{
			Application.LoadLevel((int)Levels.LOADER);
		}
	}
}
