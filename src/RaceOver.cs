/*
 * Race-over state that brakes the player for half a second, then deactivates. Each physics step
 * lowers forward movement by four times the speed decrease and zeroes sideways movement. Meanwhile
 * the lean animation and morph caps keep updating.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaceOver : BaseState {
	float speedDecrease;
	float timeForBrake = 0.5f;
	bool locked = false;
	
	public RaceOver() {
	}
	
	public override void Awake() {
		base.Awake();
		
		name = RACEOVER;
		GetSpeedStats();
		GetMorphComponent();
	}
	
	public override void Wake() {
	}
	
	public override void Sleep() {
		// On leaving, the speed-turn caps are dropped and the carving-center cap is added.
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_LEFT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_RIGHT);
		actionMatcher.matchCaps.Add(CapsConst.CAP_CARVINGCENTER);
	}
	
	public override void FixedUpdate() {
		timeForBrake -= Time.fixedDeltaTime;
		movement.z -= ss.speedDecrease * 4;
		movement.x = 0f;
		
		if(timeForBrake <= 0) {
			Deactivate();
		}
		
		LeanAnim("speedTurnLeft",
				 "speedTurnRight",
				 CapsConst.CAP_SPEEDTURN_LEFT,
				 CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void Update ()
	{
		CheckMophingCaps();
	}
}
