using UnityEngine;

public class Accel : BaseState {
	private float speedIncrease;
	
	public Accel() {
		
	}
	
	public override void Awake () {
		base.Awake ();
		name = ACCEL;
		
		GetSpeedStats();
		GetMorphComponent();
	}
	
	public override void Brake () {
		SwapState(DECEL);
	}
	
	public override void Wake() {
		
		// speedIncrease accumulates every step, so the added speed grows linearly. With
		// speedIncrease 0.1 and reduceFactor 100, the steps add 0.1, 0.2, 0.3 and so on.
		speedIncrease = 0f;
		actionMatcher.matchCaps.Add(CapsConst.CAP_SPEEDTURN_CENTER);
		
		// Entering below minSpeed snaps to minSpeed and restores full speed, so acceleration never
		// starts from a crawl.
		if (movement.z < ss.minSpeed) {
			movement.z = ss.minSpeed;
			reduceFactor = 100f;
		}
		
		if (lastState.Name == INITIAL_THRUST) {
			// assigning reduceFactor to 100 in the start gave us
			// no advantage when pressing for accel movement, this state has
			// been activated after the start state was done with its job
			reduceFactor = 100f;
		}
	} 
	
	public override void Sleep () 
	{
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_LEFT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_RIGHT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_CENTER);
	}
	
	public override void Nitro () {
		SwapState(TURBO);
	}
	
	public override void DoAction () {
		SwapState(SHOVE);
	}
	
	
	public override void FixedUpdate ()
	{
		if (movement.z < ss.maxSpeed) {
			speedIncrease += ss.speedIncrease;
			// reduceFactor is a percent of the previous speed that is kept, so an uphill factor
			// below 100 bleeds speed while accelerating.
			movement.z = movement.z * reduceFactor/100 + speedIncrease;
		} else {
			movement.z = ss.maxSpeed;
		}
		
		movement.x = currentTurnValue * morphHorizontalAxis;
	
		LeanAnim("speedTurnLeft","speedTurnRight", CapsConst.CAP_SPEEDTURN_LEFT, CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void Update ()
	{
		CheckMophingCaps();
	}
}
