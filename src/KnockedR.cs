using UnityEngine;

/// <summary>
/// Knocked down to the right. CAP_KNOCKDOWN_RIGHT drives the animation, and the rider leaves when knockDownRight
/// stops playing.
/// </summary>
public class KnockedR : BaseState {
	private const float TimeKnocked = 3f;
	
	private bool isEnemy = false;
	
	private float time = 0f;
	
	public KnockedR() {
		
	}
	
	public override void Awake () {
		base.Awake ();
		//get the speeds
		GetSpeedStats();
		name = KNOCKED_R;
		
	}
	
	public override void Wake ()
	{
		//stop the player
		movement.z = ss.knockedSpeed;
		
		//do the animation
		actionMatcher.matchCaps.Add(CapsConst.CAP_KNOCKDOWN_RIGHT);
		
		//getting speedstats from enemies gives an exception label
		isEnemy = false;
		EnemyStateMaster esm;
		if((esm = player.GetComponent<EnemyStateMaster>()) != null) {
			isEnemy = true;	
			
			// the takedown counts only when the enemy was shoved by the player
			if(esm.lastShovedBy != null && esm.lastShovedBy.GetType() == typeof(PlayerStateMaster)) {
					
				Score.instance.Takedown();
				HudFeedbackManager.instance.ShowTakeDownMessage();
				
				Debug.Log("turbo i: " + ss.turboGauge);
				
				// take the player instead of the enemy shoving the enemy
				SpeedStats mainStats = PositionManager.instance.MainCharacter.go.gameObject.GetComponent(typeof(SpeedStats)) as SpeedStats;
				
				// add turbo
				if(GameInfo.currentMainCharacter == GameInfo.MainCharacterType.MainCharacter01)
					mainStats.turboGauge += GameInfo.TurboIncreaseRewardForShoveMC01;
				else 
					mainStats.turboGauge += GameInfo.TurboIncreaseRewardForShoveMC02;
				
				// The reward is clamped to 0..turboMaxGauge. The logs read this rider's gauge, not
				// mainStats.
				mainStats.turboGauge = Mathf.Clamp(mainStats.turboGauge, 0f, mainStats.turboMaxGauge);
				Debug.Log("turbo f: " + ss.turboGauge);
			}
			
			// Forgets the shover so the same knock is not scored again.
			esm.lastShovedBy = null;
		}
		
		SoundEngine.Play(SoundEngine.SoundID.SFX_FALL);
		
		time = 0;
	}

	public override void Sleep ()
	{
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_KNOCKDOWN_RIGHT);
		time = 0;
	}

	
	public override void FixedUpdate ()
	{
		movement.x = horizontalAxis * ss.knockedTurn;
		
		// enemies stop completely, only the HORIZONTAL axis is applied
		if(isEnemy) {
			// Enemies stop dead while knocked, and the player keeps minSpeed.
			movement.z = 0;
		} else {
			movement.z = ss.minSpeed;
		}
	}
	
	public override void LateUpdate ()
	{
		if(!actionMatcher.avatarAnimation.IsPlaying("knockDownRight")) {
			SwapState(IDLE);
		}
	}
}
