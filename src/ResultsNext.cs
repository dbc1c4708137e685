using UnityEngine;

public class ResultsNext : MonoBehaviour 
{
	GuiButton nextButton;
	
	// Use this for initialization
	void Start () 
	{
		nextButton = GetComponent<GuiButton>();
		nextButton.MouseEvent += OnNext;
		
	} 
	
	void OnNext(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			//Envío el score
			if(!Application.isEditor && !IsCytera.instance.isCytera && !WrongSideTrigger.raceOver)
			{
				// The score is sent only in a built player, outside isCytera, and when
				// WrongSideTrigger.raceOver is false.
				NORROVIOBackend.sendScore(Score.OverallScore(),Score.OverallScore() - Score.GetBestScore(GameInfo.currentGameMode, TrackLoader.currentLevel) + Score.instance.totalScore);
			}
			// Scene 1 is the same scene that the quit popup and the splash load.
			Application.LoadLevel((int)Levels.MENU);
			
		}
		
	}
}
