using UnityEngine;

public class Decel : BaseState {
	private float speedDecrease;
	/// <summary>
	/// Set after leaving TURBO, so Gas cannot cancel the slowdown until speed drops below maxSpeed.
	/// </summary>
	private bool locked = false;
	
	public Decel() {
		
	}
	
	public override void Awake () {
		base.Awake ();
		name = DECEL;
		
		GetSpeedStats();
		GetMorphComponent();
	}
	
	public override void Gas () {
		if(!locked)
			SwapState(ACCEL);
	}

	public override void Wake ()
	{
		speedDecrease = 0f;
		
		if(LastState.Name == TURBO) {
			locked = true;
		}
	}
	
	public override void Sleep () 
	{
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_LEFT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void Nitro () {
		SwapState(TURBO);
	}
	
	public override void DoAction () {
		SwapState(SHOVE);
	}
	
	public override void Brake ()
	{
		// Floor speed is minSpeed scaled by the slope percent. Once speed reaches it, the state
		// hands over to IDLE.
		float reduceFactor_f = ss.minSpeed * reduceFactor/100;
		if (movement.z > reduceFactor_f) {
			// with low MSpeed, even at slow speed gives a subtle break, not too much to notice.
			movement.z -= ss.speedDecrease;
		} else {
			
			// get us back into idle state, as when we're in decel state and get
			// back to the middle of the track
			SwapState(IDLE);
			
		}
		
		movement.x = currentTurnValue * horizontalAxis;
	}
	
	public override void FixedUpdate ()
	{
		if(locked) {
			if(movement.z < ss.maxSpeed) {
				locked = false;
			} else {
				Brake();
			}
		}
		
		LeanAnim("speedTurnLeft","speedTurnRight", CapsConst.CAP_SPEEDTURN_LEFT, CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void Update ()
	{
		CheckMophingCaps();
	}
}
