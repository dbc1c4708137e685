/*
 * Holds the course screen's shared textures and tip label, and keeps one CourseButtonPair selected
 * at a time. Start defers restoring the choice held in GameInfo.currentTrack. SetSelection records
 * the chosen track and mode in GameInfo.currentTrack and clears every other pair. GetTrack and
 * GetMode report the selected pair's values.
 */
using UnityEngine;

public class CourseSelection : MonoBehaviour {
	public static CourseSelection instance;
	
	public Texture2D selectedRace;
	public Texture2D notSelectedRace;
	
	public Texture2D selectedRaceTrack01;
	public Texture2D notSelectedRaceTrack01;
	
	public Texture2D selectedRaceTrack02;
	public Texture2D notSelectedRaceTrack02;
	
	public Texture2D selectedRaceTrack03;
	public Texture2D notSelectedRaceTrack03;
	
	public Texture2D selectedTAttack;
	public Texture2D notSelectedTAttack;
	
	public Texture2D selectedTAttackTrack01;
	public Texture2D notSelectedTAttackTrack01;
	
	public Texture2D selectedTAttackTrack02;
	public Texture2D notSelectedTAttackTrack02;
	
	public Texture2D selectedTAttackTrack03;
	public Texture2D notSelectedTAttackTrack03;
	
	public Texture2D raceLockIcon;
	public Texture2D tAttackLockIcon;
	
	public Texture2D tAttackIcon;
	public Texture2D raceIcon;
	
	public CourseButtonPair[] courses;

	public CourseButtonPair selected;

	public Texture2D blueBorder;
	public Texture2D redBorder;
	
	public Texture2D grayBorder;

	public GuiLabel tip;
	
	/// <summary>
	/// Set in Awake because each pair's Start reads its textures through instance.
	/// </summary>
	public void Awake(){
		instance = this;
	}
    
    public void Start()
    {
        // Invoked by name with zero delay so the restore runs after this frame's Start calls, in
        // which each pair resets itself to unselected.
        Invoke("SelectRace", 0.0f);
    }

    private void SelectRace()
    {
		Debug.Log(GameInfo.currentTrack);
        // courses must be ordered track 1, 2, 3, because each currentTrack value picks a fixed
        // index. A value that matches none leaves all pairs unselected.
        if (GameInfo.currentTrack == GameInfo.Unlock.RaceFirstRound)
        {
            courses[0].SelectRace();
        }

        if (GameInfo.currentTrack == GameInfo.Unlock.RaceSemi)
        {
            courses[1].SelectRace();
        }

        if (GameInfo.currentTrack == GameInfo.Unlock.RaceFinal)
        {
            courses[2].SelectRace();
        }

        if (GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound)
        {
            courses[0].SelectTimeAttack();
        }

        if (GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
        {
            courses[1].SelectTimeAttack();
        }

        if (GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal)
        {
            courses[2].SelectTimeAttack();
        }
    }

	
	public void SetSelection(CourseButtonPair course){
		foreach(CourseButtonPair c in courses){
			if(c == course){	
				selected = c;
				// A pair in state None still becomes selected but leaves GameInfo.currentTrack
				// unchanged.
				if(selected.selectionState == CourseButtonPair.SelectionState.Race){

					if(selected.track == Levels.TRACK_1){
						GameInfo.currentTrack = GameInfo.Unlock.RaceFirstRound;
					}
					
					if(selected.track == Levels.TRACK_2){
						GameInfo.currentTrack = GameInfo.Unlock.RaceSemi;					
					}
					
					if(selected.track == Levels.TRACK_3){
						GameInfo.currentTrack = GameInfo.Unlock.RaceFinal;
					}
				
				}
				
				if(selected.selectionState == CourseButtonPair.SelectionState.TimeAttack){
					if(selected.track == Levels.TRACK_1){
						GameInfo.currentTrack = GameInfo.Unlock.TimeAttackFirstRound;
					}
					
					if(selected.track == Levels.TRACK_2){
						GameInfo.currentTrack = GameInfo.Unlock.TimeAttackSemi;					
					}
					
					if(selected.track == Levels.TRACK_3){
						GameInfo.currentTrack = GameInfo.Unlock.TimeAttackFinal;
					}
				}
				
			}else{
				// Every other pair is reset, so at most one pair shows a choice.
				c.ClearSelection();
			}
		}
	}
	
	/// <summary>
	/// Needs a prior selection; while selected is null, this throws.
	/// </summary>
	public Levels GetTrack(){
		Debug.Log("Selected level "+selected.track);
		return selected.track;
	}
	
	public GameInfo.GameMode GetMode(){
		Debug.Log("Selected mode "+selected.gameMode);
		return selected.gameMode;
	}
}
