/*
 * Prunes the final results screen at start: time-attack games lose the takedown and
 * finishing-place rows, other modes lose the time-left rows, and the restart button and its label
 * are removed unless IsCytera.instance.isCytera is set.
 */
using UnityEngine;

public class FinalResultsFields : MonoBehaviour 
{
	public GuiLabel place;
	public GuiLabel inGameScore;
	public GuiLabel takedowns;
	public GuiLabel takedownsScore;
	public GuiLabel finishingPlaceBonusScore;
	public GuiLabel finishingPlaceBonus;
	public GuiLabel flagsLost;
	public GuiLabel flagsLostScore;
	public GuiLabel difficultyModifier;
	public GuiLabel total;
	public GuiLabel trackName;
	public GuiLabel timeLeft;
	public GuiLabel timeLeftScore;
	public StringConsts[] trackLocalizedNames;

	public GuiButton nextButton;
	public GuiLabel nextLabel;
	public GuiButton restartButton;
	public GuiLabel restartLabel;
	

	public void Start()
	{
		// The game mode must already be set when this Start runs, because the destroyed rows do
		// not come back in this scene.
		if( GameInfo.currentGameMode == GameInfo.GameMode.TimeAttack)
		{
			Destroy(takedowns.gameObject);
			Destroy(takedownsScore.gameObject);
			Destroy(finishingPlaceBonusScore.gameObject);
			Destroy(finishingPlaceBonus.gameObject);
		}
		else
		{
			Destroy(timeLeft.gameObject);
			Destroy(timeLeftScore.gameObject);
		}

		// The restart button is kept only in the isCytera build.
		if(!IsCytera.instance.isCytera)
		{
			Destroy(restartButton.gameObject);
			Destroy(restartLabel.gameObject);

		}

	}


}
