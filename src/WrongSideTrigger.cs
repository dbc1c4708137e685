/*
 * Penalizes passing a flag on the wrong side. Only main-character colliders reach the trigger.
 * When one leaves, the miss is counted and the trigger's collider destroyed so it cannot count
 * again. Misses reaching the difficulty's limit set the static raceOver flag, which EndRace treats
 * as disqualification.
 */
using UnityEngine;

public class WrongSideTrigger : MonoBehaviour {
	
	/// <summary>
	/// Shared by all wrong-side triggers; each one's Start resets it to false.
	/// </summary>
	public static bool raceOver = false;
	public static WrongSideTrigger instance;
	
	Hud hud;
	void Start()
	{
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider c in cs)
		{
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
			}
		}
		
		hud = GameObject.Find("HUD").GetComponent<Hud>();
		
		instance = this;
		raceOver = false;
	}
	public void OnTriggerExit(Collider c)
	{			
		if(c.gameObject.layer != (int)Constants.Layers.MainCharacter)
			return;
		AddFailCount();
		
		Destroy(this.gameObject.collider);
	}
	
	public void AddFailCount()
	{
		// After race over, no further misses are counted and BadSide is not called.
		if(raceOver)
			return;
		
		hud.missedFlags += 1;
		
		SoundEngine.Play(SoundEngine.SoundID.SFX_FLAG_WRONG);
	
		if(GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Amateur)
		{
			
			if(hud.missedFlags >= GameInfo.difficultyAmateurWrongCount)
			{
				raceOver = true;
				HudFeedbackManager.instance.ShowRaceOver();
			}
		}
		else
		{
			if(hud.missedFlags >= GameInfo.difficultyProWrongCount)
			{
				raceOver = true;
				HudFeedbackManager.instance.ShowRaceOver();
			}
		}
		
		Score.instance.BadSide();
	}
}
