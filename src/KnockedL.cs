using UnityEngine;

/// <summary>
/// Knocked down to the left. It stays until the knockDownLeft clip stops playing.
/// </summary>
public class KnockedL : BaseState {
	private const float TimeKnocked = 3f;
	
	private bool isEnemy = false;
	
	private float time = 0f;
	
	public KnockedL() {
		
	}
	
	public override void Awake () {
		base.Awake ();
		//get the speeds
		GetSpeedStats();
		name = KNOCKED_L;
		
	}
	
	public override void Wake ()
	{
		//stop the player
		movement.z = ss.knockedSpeed;
		
		//do the animation
		actionMatcher.matchCaps.Add(CapsConst.CAP_KNOCKDOWN_LEFT);
		
		//getting speedstats from enemies gives an exception label
		isEnemy = false;
		EnemyStateMaster esm;
		if((esm = player.GetComponent<EnemyStateMaster>()) != null) {
			isEnemy = true;	
			
			// the takedown counts only when the enemy was shoved by the player
			if(esm.lastShovedBy != null && esm.lastShovedBy.GetType() == typeof(PlayerStateMaster)) {
								
				Score.instance.Takedown();
				HudFeedbackManager.instance.ShowTakeDownMessage();
				
				// take the player instead of the enemy shoving the enemy
				SpeedStats mainStats = PositionManager.instance.MainCharacter.go.gameObject.GetComponent(typeof(SpeedStats)) as SpeedStats;
				
				// add turbo
				if(GameInfo.currentMainCharacter == GameInfo.MainCharacterType.MainCharacter01)
					mainStats.turboGauge += GameInfo.TurboIncreaseRewardForShoveMC01;
				else 
					mainStats.turboGauge += GameInfo.TurboIncreaseRewardForShoveMC02;
				
				// Keeps the main character's gauge within 0..turboMaxGauge after the reward.
				mainStats.turboGauge = Mathf.Clamp(mainStats.turboGauge, 0f, mainStats.turboMaxGauge);
			}
			
			// Cleared whether or not it scored, so one shove awards at most one takedown.
			esm.lastShovedBy = null;
		}
		
		SoundEngine.Play(SoundEngine.SoundID.SFX_FALL);
		
		time = 0;
	}

	public override void Sleep ()
	{
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_KNOCKDOWN_LEFT);
		time = 0;
	}
	
	public override void FixedUpdate ()
	{
		movement.x = horizontalAxis * ss.knockedTurn;
		
		// enemies stop completely, only the HORIZONTAL axis is applied
		if(isEnemy) {
			// Enemies keep only sideways drift, while the player keeps rolling at minSpeed.
			movement.z = 0;
		} else {
			movement.z = ss.minSpeed;
		}
	}
	
	public override void LateUpdate ()
	{
		// The clip's end is the only exit. If it is not playing on the first LateUpdate, the rider
		// returns to Idle right away.
		if(!actionMatcher.avatarAnimation.IsPlaying("knockDownLeft")) {
			SwapState(IDLE);
		}
	}
}
