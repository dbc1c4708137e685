/*
 * Flashes a checkpoint sign for half a second. ShowSign writes the reward into the label and its
 * shadow, shows both objects, and schedules HideSign. Normal mode shows points based on the main
 * character's position, and other modes show the time bonus with a singular or plural unit.
 */
using UnityEngine;

public class CheckpointMaster : MonoBehaviour {
	public GameObject label;
	public GameObject score;

	public GuiLabel checkpointScore;
	public GuiLabel shadowScore;

	//Just so we dont have to call find every single time
	public static CheckpointMaster instance;
	
	// Use this for initialization
	public void Start () {
		label.SetActiveRecursively(false);
		score.SetActiveRecursively(false);
		
		instance = this;
	}
	
	public void ShowSign() {
		if(GameInfo.currentGameMode == GameInfo.GameMode.Normal){
			// Points are flagBase times the multiplier for the current position, truncated to an
			// integer. For example, 100 * 1.25 gives "+125".
			checkpointScore.SetText("+"+(int)(Score.instance.flagBase*Score.instance.positionFlagMultipliers[PositionManager.instance.MainCharacter.currentPosition]));
			shadowScore.SetText("+"+(int)(Score.instance.flagBase*Score.instance.positionFlagMultipliers[PositionManager.instance.MainCharacter.currentPosition]));
		}else{

            // Time flag
            string tSecondString = (TimeCount.instance.timeRewardForFlag > 1.0f) ?
                " " + Strings.Get(StringConsts.SECONDS) :
                " " + Strings.Get(StringConsts.SECOND);

            checkpointScore.SetText("+" + TimeCount.instance.timeRewardForFlag.ToString() + tSecondString);
            shadowScore.SetText("+" + TimeCount.instance.timeRewardForFlag.ToString() + tSecondString);
		}
		
		label.SetActiveRecursively(true);
		score.SetActiveRecursively(true);
		
		// HideSign is invoked by name, so renaming it breaks the timer. A second ShowSign within
		// 0.5 s is hidden early by the first call's timer.
		Invoke("HideSign", 0.5f);
	}
	
	public void HideSign() {
		label.SetActiveRecursively(false);
		score.SetActiveRecursively(false);
	}
}
