/*
 * Turbo movement state. Awake fills the shared gauge to its maximum; Wake starts the turbo-on
 * sound if idle and adds the centered lean cap. Each physics step starts the loop once the on
 * sound ends, raises forward speed toward turboMaxSpeed and steers by turboTurn. Sleep stops both
 * turbo sounds, plays the off sound and removes all three lean caps.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turbo boost; drains the gauge every frame and falls to DECEL on Burnout.
/// </summary>
public class Turbo : BaseState {
	
	public Turbo() {
	}
	
	public override void Awake() {
		base.Awake();
		name = TURBO;
		GetSpeedStats();
		
		ss.turboGauge = ss.turboMaxGauge;
	}
	
	public override void Burnout() {
		SwapState(DECEL);
	}
	
	public override void Wake() {
		if (!SoundEngine.IsPlaying(SoundEngine.SoundID.SFX_TURBO_ON))
		{
			SoundEngine.Play(SoundEngine.SoundID.SFX_TURBO_ON);
		}
		
		actionMatcher.matchCaps.Add(CapsConst.CAP_SPEEDTURN_CENTER);
		
	}
	
	public override void Sleep() {
		base.Sleep();
		SoundEngine.Stop(SoundEngine.SoundID.SFX_TURBO_ON);
		SoundEngine.Stop(SoundEngine.SoundID.SFX_TURBO_LOOP);
		SoundEngine.Play(SoundEngine.SoundID.SFX_TURBO_OFF);
		
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_CENTER);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_LEFT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void FixedUpdate() {
		if (!SoundEngine.IsPlaying(SoundEngine.SoundID.SFX_TURBO_ON) && !SoundEngine.IsPlaying(SoundEngine.SoundID.SFX_TURBO_LOOP))
		{
			SoundEngine.Play(SoundEngine.SoundID.SFX_TURBO_LOOP);
		}
		
		// Speed is checked before adding, so it can overshoot for one step. With speed 9, increase
		// 2 and max 10, it becomes 11, then 10 on the next step.
		if(movement.z < ss.turboMaxSpeed) {
			movement.z += ss.turboIncrease;
		} else {
			movement.z = ss.turboMaxSpeed;
		}
		
		movement.x = horizontalAxis * ss.turboTurn;
		
		LeanAnim("speedTurnLeft",
				 "speedTurnRight",
				 CapsConst.CAP_SPEEDTURN_LEFT,
				 CapsConst.CAP_SPEEDTURN_RIGHT);
	}
	
	public override void Update () {
		// The gauge drains per second of frame time and is floored at zero.
		ss.turboGauge -= ss.turboUse * Time.deltaTime;
		if(ss.turboGauge < 0) {
			ss.turboGauge = 0;
		}
	}
}
