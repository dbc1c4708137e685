/*
 * Ends the player's race and fills the final-results panel. Start publishes the static instance,
 * finds the main character's state machine, limits the trigger to player and enemy colliders and
 * resets the shared counters. Update finds and hides the "FinalResults" object and then caches its
 * fields. OnTriggerEnter handles the player's crossing once: it sets the track and place text,
 * records the place, stops the timer and advances the race track on a win. EndRace later shows the
 * panel and writes every score field. It treats a wrong-side failure or an expired timer as
 * disqualification.
 */
using UnityEngine;

public class FinishLineTrigger : MonoBehaviour {
	
	/// <summary>
	/// If left empty, Update finds the panel by name and hides it.
	/// </summary>
	public GameObject FinishResults;
	PlayerStateMaster psm;	
	public static FinishLineTrigger instance;
	
	/// <summary>
	/// Filled by Update one frame after FinishResults is known. Both OnTriggerEnter and EndRace
	/// write through it.
	/// </summary>
	FinalResultsFields fr;

    /// <summary>
    /// firstTime lets the finish logic run once, for the first layer-8 body with a PlayerStateMaster.
    /// </summary>
    bool firstTime = true;

    /// <summary>
    /// Set by EndRace. TokenTrigger reads it through instance to silence pickup sounds after the
    /// end.
    /// </summary>
    public bool raceEnded = false;

    int ordinalsIndex;
	
	Rect g;
	Rect r1,r2,r3;
	
	/// <summary>
	/// Static counters, reset to zero in Start and displayed by _OnGUI.
	/// </summary>
	public static int takedownsTaken;
	public static int shoveTaken;
	
	
	void Start()
	{
		instance = this;
		raceEnded = false;
		// Requires an object tagged "MainCharacter" carrying a PlayerStateMaster, which EndRace
		// switches to RACEOVER.
		psm = (PlayerStateMaster)GameObject.FindGameObjectWithTag("MainCharacter").GetComponent(typeof(PlayerStateMaster));
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider c in cs)
		{
			// Afterwards only player and enemy bodies can touch this trigger. The trigger's own
			// collider is skipped.
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c.gameObject.layer != (int)Constants.Layers.Enemy && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
			}
		}
		
		takedownsTaken = 0;
		shoveTaken = 0;
	}
	
	void Update()
	{
		// This check runs before the lookup below, so on the frame the panel is first found, fr
		// stays empty until the next frame.
		if(fr == null && FinishResults != null)
		{
			fr = FinishResults.GetComponent<FinalResultsFields>();
		}
		
		
		if(!FinishResults)
		{
			// GameObject.Find only sees active objects, so the panel is found while still visible
			// and hidden at once.
			FinishResults = GameObject.Find("FinalResults");
			
			Debug.Log("BLA : " + (FinishResults == null));
			
			if(!FinishResults)
				return;
			
			FinishResults.SetActiveRecursively(false);
			
			return;
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
        if (c.gameObject.layer == (int)Constants.Layers.MainCharacter && firstTime)
        {
			PlayerStateMaster p = (PlayerStateMaster)c.gameObject.GetComponent(typeof(PlayerStateMaster));
			if(p != null)
			{ 
                firstTime = false;
                if(GameInfo.currentTrack == GameInfo.Unlock.RaceFirstRound || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK1_NAME));
                }
                else if(GameInfo.currentTrack == GameInfo.Unlock.RaceSemi || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK2_NAME));
                }
                else if(GameInfo.currentTrack == GameInfo.Unlock.RaceFinal || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK3_NAME));
                }

                // A position past the ordinals takes the last one.
                ordinalsIndex = PositionManager.instance.MainCharacter.currentPosition < Ordinals.instance.ordinals.Length ? PositionManager.instance.MainCharacter.currentPosition : Ordinals.instance.ordinals.Length - 1;
                
                Hud.instance.raceEnded = true;
                // Positions are zero-based: currentPosition 0 is shown as "1" followed by ordinal
                // string 0 and the localized place word.
                fr.place.SetText(""+(PositionManager.instance.MainCharacter.currentPosition + 1) 
					+Ordinals.instance.strings[ordinalsIndex] + " " +Strings.Get(StringConsts.PLACE));
				// Records the zero-based place. Score.finishingPlaceScore indexes
				// finishingPlaceBase with it.
				Score.instance.FinishRace(PositionManager.instance.MainCharacter.currentPosition);
				TimeCount.instance.Stop();
                HudFeedbackManager.instance.ShowRaceOver();
				p.currentState.RaceOver();
                // Only a first place advances the race track, from first round to semi or from
                // semi to final. Time-attack tracks and the final stay unchanged.
                if (PositionManager.instance.MainCharacter.currentPosition == 0)
                {
					SoundEngine.Play(SoundEngine.SoundID.SFX_APLAUSOS_WIN);
                    if (GameInfo.currentTrack == GameInfo.Unlock.RaceFirstRound)
                    {
                        GameInfo.currentTrack = GameInfo.Unlock.RaceSemi;
                    } else if (GameInfo.currentTrack == GameInfo.Unlock.RaceSemi)
                    {
                        GameInfo.currentTrack = GameInfo.Unlock.RaceFinal;
                    }
                }
                else
                {
					SoundEngine.Play(SoundEngine.SoundID.SFX_APLAUSOS_LOSE);
                    //don't unlock
                }
			}
		}
	}
	
	public void EndRace()
	{
		
		// Runs once. The timeLeft, flagsLost and takedowns fields append to their existing text,
		// so a second run would duplicate it.
		if(!raceEnded)
		{	
			psm.currentState.SwapState(BaseState.RACEOVER);
			
			raceEnded = true;
			
			Hud.instance.gameObject.SetActiveRecursively(false);
			FinishResults.SetActiveRecursively(true);
			
			// Disqualified runs record place 3 and zero time left, so finishingPlaceBase[3] is
			// used for the place bonus.
			if(WrongSideTrigger.raceOver || (TimeCount.instance.GetState() == TimeCount.TimerState.TimeUp))
			{
				fr.place.SetText(Strings.Get(StringConsts.DISQUALIFIED_POPUP)); // disqualified
				Score.instance.FinishRace(3);
				Score.instance.SetTimeLeft(0);
				fr.timeLeftScore.SetText("" + 0);
                if (GameInfo.currentTrack == GameInfo.Unlock.RaceFirstRound || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK1_NAME));
                }
                else if(GameInfo.currentTrack == GameInfo.Unlock.RaceSemi || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK2_NAME));
                }
                else if(GameInfo.currentTrack == GameInfo.Unlock.RaceFinal || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal)
                {
                    fr.trackName.SetText(Strings.Get(StringConsts.TRACK3_NAME));
                }
			}
			else 
			{
				
				// In modes other than Normal, the place text shows the finishing time and the
				// remaining seconds are scored. In Normal mode the place text from OnTriggerEnter
				// stays.
				if(GameInfo.currentGameMode != GameInfo.GameMode.Normal)
				{
					SoundEngine.Play(SoundEngine.SoundID.SFX_APLAUSOS_WIN);
					Score.instance.FinishRace(3);
					
					float timeFromStart = TimeCount.instance.GetTimeFromStart();
					// Example: 125.7 seconds gives mins 2 and secs 5. The plural unit is used only
					// above one, so 0 and 1 take the singular.
					int mins = (int)(timeFromStart / 60);
					int secs = (int)(timeFromStart % 60);
					string minUnit = Strings.Get(StringConsts.MINUTE);
					if(mins > 1)
						minUnit = Strings.Get(StringConsts.MINUTES);
					string secUnit = Strings.Get(StringConsts.SECOND);
					if(secs > 1)
						secUnit = Strings.Get(StringConsts.SECONDS);
					fr.place.SetText(" " + mins + " " + minUnit + " " + secs + " "+ secUnit);
					
					int timeLeft = 0;
					timeLeft = (int)TimeCount.instance.GetTime();
					// Remaining time is floored at zero, so an overrun never subtracts score.
					if(timeLeft < 0)
						timeLeft = 0;
					
					Score.instance.SetTimeLeft(timeLeft);
					fr.timeLeft.SetText(fr.timeLeft.text + " x" + timeLeft.ToString());
					fr.timeLeftScore.SetText(Score.instance.timeLeftScore.ToString());
				}
			}
			
			
			fr.difficultyModifier.SetText("x" + Score.instance.dificultyMultipliers[(int)GameInfo.currentDifficultyLevel].ToString());
			fr.finishingPlaceBonusScore.SetText( Score.instance.finishingPlaceScore.ToString());
			fr.flagsLost.SetText(fr.flagsLost.text + "  x " + Score.instance.flagsLost.ToString());
			// The minus sign is shown only when at least one flag was lost.
			string sign = "-";
			if(Score.instance.flagsLost == 0)
				sign = "";
			fr.flagsLostScore.SetText(sign + Score.instance.flagsLostScore.ToString());
			fr.inGameScore.SetText(Score.instance.inGameScore.ToString());
			if(GameInfo.currentGameMode == GameInfo.GameMode.Normal)
			{
				fr.takedowns.SetText(fr.takedowns.text + "  x " + Score.instance.takedownCount.ToString());
				fr.takedownsScore.SetText(Score.instance.takedownScore.ToString());
			}
			// Reading totalScore also stores a new best score in PlayerPrefs.
			fr.total.SetText(Score.instance.totalScore.ToString());
		}
	}
	
	/// <summary>
	/// A red debug overlay inside rect g showing takedowns made, shoves taken and takedowns taken.
	/// Its leading underscore keeps Unity from calling it as OnGUI.
	/// </summary>
	public void _OnGUI()
	{
		GUI.color = new Color(1,0,0);
		GUI.BeginGroup(g);
		GUI.Label(r1,"TakeDowns: " + Score.instance.takedownCount);
		GUI.Label(r2,"Shoves Taken: " + shoveTaken);
		GUI.Label(r3,"TakeDowns Taken: " + takedownsTaken);
		GUI.EndGroup();
	}
}
