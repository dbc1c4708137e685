/*
 * Extends the page handler for the course menu. The start button appears only on the last page;
 * pressing it disables that page's buttons and shows the difficulty popup, and the overall score
 * is shown at start. When navigation lands on page 1 while a time-attack track is selected, the
 * handler forces the second character and steps one more page in the same direction, which skips
 * that page.
 */
using UnityEngine;

public class MenuHandler : PageHandler
{
	public GuiGroup startButton;
	public GuiLabel OverallScore;
	public GuiGroup difficultyPopup;
	public GuiGroup TrackScore;
	private static bool startAtCourseSelection = false;

	protected void Start()
	{
		base.Start();
		// With only one page there is no Next step to reveal the start button, so it is shown at
		// once.
		startButton.visible = pages.Length == 1;
		startButton.GetComponentInChildren<GuiButton>().MouseEvent += StartGame;
		
		
	

		
		
		OverallScore.SetText(Score.OverallScore().ToString());
	}

	protected override void PrevPage()
	{
		SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_DOWN);
		startButton.visible = false;
		if(currentPage == 1)
		{
			if(GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound
				|| GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
			{
				// A synthetic MouseUp gets past OnPrev's filter, which acts only on MouseUp.
				MouseEventArgs mouseEventArg = new MouseEventArgs(MouseInteraction.MouseUp);
				GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
				OnPrev(null, mouseEventArg);
			}
		}

	}
	protected override void NextPage()
	{
		SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_DOWN);
		// currentPage already holds the new index here, because PageHandler calls NextPage after
		// moving.
		if(currentPage == pages.Length - 1)
		{
			startButton.visible = true;
		}
		if(currentPage == 1)
		{
			if(GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound
				|| GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
			{
				MouseEventArgs mouseEventArg = new MouseEventArgs(MouseInteraction.MouseUp);
				GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
				OnNext(null, mouseEventArg);
			}
		}
	}

	private void StartGame(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			foreach(GuiButton b in pages[currentPage].GetComponentsInChildren<GuiButton>())
			{
				b.MouseEnabled = false;
			}
			startAtCourseSelection = true;

			difficultyPopup.visible = true;
			next.visible = false;
			prev.visible = false;
		}
		
	}

	
}
