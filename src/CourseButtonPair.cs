/*
 * Drives one track's pair of race and time attack buttons on the course screen. Start reads the
 * track's two unlock flags, takes that track's textures from CourseSelection, and shows lock or
 * mode icons. The mouse handlers preview a mode on hover, restore the chosen state on exit, and
 * select on click. Selecting tells CourseSelection, which records GameInfo.currentTrack and clears
 * the other pairs; the pair then highlights its images and shows that mode's best score.
 */
using UnityEngine;
using System;


public class CourseButtonPair : MonoBehaviour {
    public GuiButton raceButton;
    public GuiButton tAttackButton;

    public GuiTexture raceImage;	
	public GuiTexture tAttackImage;	
	
	public GuiTexture raceLock;
	public GuiTexture tAttackLock;
	
	public GuiTexture border;
	
	public GuiLabel raceTypeLabel;
	public GuiLabel tAttackTypeLabel;
	
	public GuiLabel scoreLabel;
	
	public Levels track;
	
	public StringConsts raceLockedTip;
	public StringConsts raceUnlockedTip;

	public StringConsts tAttackLockedTip;
	public StringConsts tAttackUnlockedTip;
	
	/// <summary>
	/// True when the matching unlock flag is off. It is set once in Start and used for the icons
	/// and tips.
	/// </summary>
	private bool raceLocked;
	private bool tAttackLocked;
	
	public enum SelectionState {Race, TimeAttack, None};
	
	/// <summary>
	/// The committed choice. None means neither mode is picked on this track.
	/// </summary>
	public SelectionState selectionState = SelectionState.None;
	
	Texture2D selectedRace;
	Texture2D notSelectedRace;

	Texture2D selectedTAttack;
	Texture2D notSelectedTAttack;
	
	/// <summary>
	/// The mode most recently drawn by SetSelectionImages, which can be a hover preview rather than
	/// selectionState.
	/// </summary>
	SelectionState shownSelection;
	
	// Use this for initialization
	void Start () {
		
		CourseSelection.instance.tip.SetText(Strings.Get(StringConsts.COURSE_SELECTION_NO_TIP));
		
		// Each button has two handlers, one for selection and one for the tip. The two-argument
		// SelectRace and SelectTimeAttack overloads are the ones that match the event.
		raceButton.MouseEvent += SelectRace;
		tAttackButton.MouseEvent += SelectTimeAttack;
		
		raceButton.MouseEvent += RaceTip;
		tAttackButton.MouseEvent += TimeAttackTip;
		
		// Unlock indices 0 to 2 are race and 3 to 5 are time attack.
		if(track == Levels.TRACK_1){
			raceLocked = !GameInfo.unlock[(int)GameInfo.Unlock.RaceFirstRound];
			tAttackLocked = !GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackFirstRound];
			
			selectedRace = CourseSelection.instance.selectedRaceTrack01;
			notSelectedRace = CourseSelection.instance.notSelectedRaceTrack01;

			selectedTAttack = CourseSelection.instance.selectedTAttackTrack01;
			notSelectedTAttack = CourseSelection.instance.notSelectedTAttackTrack01;
		}
		
		if(track == Levels.TRACK_2){
			raceLocked = !GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi];
			tAttackLocked = !GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackSemi];
			
			selectedRace = CourseSelection.instance.selectedRaceTrack02;
			notSelectedRace = CourseSelection.instance.notSelectedRaceTrack02;
			
			selectedTAttack = CourseSelection.instance.selectedTAttackTrack02;
			notSelectedTAttack = CourseSelection.instance.notSelectedTAttackTrack02;
		}
		

		if(track == Levels.TRACK_3){
			raceLocked = !GameInfo.unlock[(int)GameInfo.Unlock.RaceFinal];
			tAttackLocked = !GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackFinal];
			
			selectedRace = CourseSelection.instance.selectedRaceTrack03;
			notSelectedRace = CourseSelection.instance.notSelectedRaceTrack03;
			
			selectedTAttack = CourseSelection.instance.selectedTAttackTrack03;
			notSelectedTAttack = CourseSelection.instance.notSelectedTAttackTrack03;
		}
		
		if(raceLocked){
			raceLock.SetTexture(CourseSelection.instance.raceLockIcon);
		}else{		
			raceLock.SetTexture(CourseSelection.instance.raceIcon);
		}
		
		if(tAttackLocked){
			tAttackLock.SetTexture(CourseSelection.instance.tAttackLockIcon);
		}else{		
			tAttackLock.SetTexture(CourseSelection.instance.tAttackIcon);
		}
		
		raceImage.SetTexture(notSelectedRace);
		tAttackImage.SetTexture(notSelectedTAttack);
		
		border.SetTexture(CourseSelection.instance.grayBorder);
		scoreLabel.SetText("");
		
		raceTypeLabel.visible = false;
		tAttackTypeLabel.visible = false;
	}
	
	void SetSelectionImages(bool raceHighlight, bool tAttackHighlight, SelectionState selection){
		shownSelection = selection;
		// The highlight flags pick each image's texture. When selection is None they are
		// overridden below, so both images end up plain.
		raceImage.SetTexture(raceHighlight ? selectedRace : notSelectedRace);
		tAttackImage.SetTexture(tAttackHighlight ? selectedTAttack : notSelectedTAttack);

        // Any selection other than None plays the hover sound. This includes restoring a chosen
        // mode on MouseOut and every SelectRace or SelectTimeAttack call.
        if(selection != SelectionState.None){
			raceTypeLabel.visible = selection == SelectionState.Race ? true : false;
			// Race shows the race type label with a red border. TimeAttack shows the time attack
			// label with a blue border.
			tAttackTypeLabel.visible = selection == SelectionState.Race ? false : true;
            SoundEngine.Play(SoundEngine.SoundID.SFX_BUTTON_OVER);

			border.SetTexture(selection == SelectionState.Race ? CourseSelection.instance.redBorder : CourseSelection.instance.blueBorder);
		}else{
			raceImage.SetTexture(notSelectedRace);
			tAttackImage.SetTexture(notSelectedTAttack);
			border.SetTexture(CourseSelection.instance.grayBorder);
			
			raceTypeLabel.visible = false;
			tAttackTypeLabel.visible = false;
		}
	}
	
	public void SelectRace(){
        selectionState = SelectionState.Race;
		// selectionState is set before SetSelection because CourseSelection reads it to choose the
		// GameInfo.currentTrack value.
		CourseSelection.instance.SetSelection(this);
		SetSelectionImages(true, false, SelectionState.Race);
		// shownSelection was just set by SetSelectionImages, so this picks the best score of the mode being
		// selected.
		scoreLabel.SetText(shownSelection == SelectionState.Race ? Score.GetBestScore(GameInfo.GameMode.Normal, (int)track).ToString() : Score.GetBestScore(GameInfo.GameMode.TimeAttack, (int)track).ToString());
	}
	
	public void SelectTimeAttack(){
		selectionState = SelectionState.TimeAttack;
		CourseSelection.instance.SetSelection(this);
		SetSelectionImages(false, true, SelectionState.TimeAttack);
		// shownSelection is TimeAttack here, so the label shows the time attack best score.
		scoreLabel.SetText(shownSelection == SelectionState.Race ? Score.GetBestScore(GameInfo.GameMode.Normal, (int)track).ToString() : Score.GetBestScore(GameInfo.GameMode.TimeAttack, (int)track).ToString());
	}
	
	void SelectRace(System.Object sender, MouseEventArgs e){
		// A locked mode ignores every mouse event here, so it gets no preview, while RaceTip still
		// shows its locked tip.
		if(track == Levels.TRACK_1 && ! GameInfo.unlock[(int)GameInfo.Unlock.RaceFirstRound]) return;
		if(track == Levels.TRACK_2 && ! GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi]) return;
		if(track == Levels.TRACK_3 && ! GameInfo.unlock[(int)GameInfo.Unlock.RaceFinal]) return;
		
        if(e.Type == MouseInteraction.MouseOver && selectionState != SelectionState.Race){
			// Hover preview: with time attack chosen, hovering race highlights both images but
			// shows the race label and red border until MouseOut restores the time attack look.
			SetSelectionImages(true, selectionState == SelectionState.TimeAttack ? true : false, SelectionState.Race);
		}else if(e.Type == MouseInteraction.MouseOut){
			// MouseOut redraws from selectionState. With None, both images go plain and the border
			// turns gray.
			SetSelectionImages(selectionState == SelectionState.Race ? true : false , selectionState == SelectionState.TimeAttack ? true : false, selectionState);
			
		}
		
		if(e.Type == MouseInteraction.MouseDown && !raceLocked){
			SelectRace();
		}
	}
	
	void TimeAttackTip(System.Object sender, MouseEventArgs e){
		if(e.Type == MouseInteraction.MouseOver){
			// Any event other than MouseOver, including a click, resets the tip to the no-tip
			// text.
			CourseSelection.instance.tip.SetText(Strings.Get(tAttackLocked ? tAttackLockedTip : tAttackUnlockedTip));
		}else{
			CourseSelection.instance.tip.SetText(Strings.Get(StringConsts.COURSE_SELECTION_NO_TIP));
		}
	}
	
	void RaceTip(System.Object sender, MouseEventArgs e){
		if(e.Type == MouseInteraction.MouseOver){
			CourseSelection.instance.tip.SetText(Strings.Get(raceLocked ? raceLockedTip : raceUnlockedTip));
		}else{
			CourseSelection.instance.tip.SetText(Strings.Get(StringConsts.COURSE_SELECTION_NO_TIP));
		}
	}
	
	void SelectTimeAttack(System.Object sender, MouseEventArgs e){
		if(track == Levels.TRACK_1 && ! GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackFirstRound]) return;
		if(track == Levels.TRACK_2 && ! GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackSemi]) return;
		if(track == Levels.TRACK_3 && ! GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackFinal]) return;
		
		if(e.Type == MouseInteraction.MouseOver && selectionState != SelectionState.TimeAttack){
			SetSelectionImages(selectionState == SelectionState.Race ? true : false, true , SelectionState.TimeAttack);
		}else if(e.Type == MouseInteraction.MouseOut){
			SetSelectionImages(selectionState == SelectionState.Race ? true : false, selectionState == SelectionState.TimeAttack ? true : false, selectionState);
		}
		
		if(e.Type == MouseInteraction.MouseDown && !tAttackLocked){
			SelectTimeAttack();
		}
	}
	
	/// <summary>
	/// Maps the committed choice to a game mode, and None falls back to Normal.
	/// </summary>
	public GameInfo.GameMode gameMode{
		get{ 
			if(selectionState == SelectionState.Race)
				return GameInfo.GameMode.Normal;
			if(selectionState == SelectionState.TimeAttack)
				return GameInfo.GameMode.TimeAttack;
			
			return GameInfo.GameMode.Normal;
		}
	}
	
	/// <summary>
	/// Unlike SetSelectionImages with None, this also resets selectionState, empties the score
	/// label and plays no sound.
	/// </summary>
	public void ClearSelection(){
		selectionState = CourseButtonPair.SelectionState.None;
		raceImage.SetTexture(notSelectedRace);
		tAttackImage.SetTexture(notSelectedTAttack);
		border.SetTexture(CourseSelection.instance.grayBorder);
		scoreLabel.SetText("");
		
		raceTypeLabel.visible = false;
		tAttackTypeLabel.visible = false;
	}
}
