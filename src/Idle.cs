/*
 * Cruises at the minimum speed with the riding sound looping, leans and morphs with the morph
 * axis, and hands off to Accel, Turbo, Shove or a knockdown on the matching control call.
 */
using UnityEngine;

public class Idle : BaseState {
	public Idle() {
		
	}
	
	public override void Awake () {
		base.Awake ();
		name = IDLE;

		GetSpeedStats();
		GetMorphComponent();
	}
	
	public override void Wake() {
		
		SoundEngine.Play(SoundEngine.SoundID.SFX_RIDING);
	}
	
	public override void Sleep ()
	{
		base.Sleep();
		
		SoundEngine.Stop(SoundEngine.SoundID.SFX_RIDING);
		
		actionMatcher.matchCaps.Remove(CapsConst.CAP_CARVINGRIGHT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_CARVINGLEFT);
	}
	
	public override void FixedUpdate ()
	{
		// Restarts the loop if it ended while idling.
		if(!SoundEngine.IsPlaying(SoundEngine.SoundID.SFX_RIDING))
			SoundEngine.Play(SoundEngine.SoundID.SFX_RIDING);
		
		// reduceFactor is a percent that CheckFloor sets; with minSpeed 6 and reduceFactor 100 the
		// speed is 6, and uphill it uses speedPercentUphill instead.
		movement.z = ss.minSpeed * reduceFactor/100;

		movement.x = currentTurnValue * morphHorizontalAxis;
		
		// the carving caps for leaning left and right
		LeanAnim("carvingLeft","carvingRight", CapsConst.CAP_CARVINGLEFT, CapsConst.CAP_CARVINGRIGHT);
	}
	
	public override void Update ()
	{
		CheckMophingCaps();
	}
		
	public override void DoAction() {
		SwapState(SHOVE);
	}
	
	public override void KnockedR() {
		SwapState(KNOCKED_R);
	}
	
	public override void KnockedL () {
		SwapState(KNOCKED_L);
	}
	
	public override void Gas () {
		SwapState(ACCEL);
	}
	
	public override void Nitro () {
		SwapState(TURBO);
	}
	

}
