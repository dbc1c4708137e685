/*
 * Holds forward speed at startThrust each fixed step for timeForStartThrust seconds, a value read
 * once in Awake, then asks for DECEL.
 */
using UnityEngine;

public class InitialThrust : BaseState {

	public InitialThrust()
	{
	}
	
	public override void Awake ()
	{
		base.Awake();
		GetSpeedStats();
		name = INITIAL_THRUST;
		
		time = ss.timeForStartThrust;
	}
	
	float time; 	
	
	public override void Wake ()
	{
		movement.z = ss.startThrust;
	}
	
	public override void FixedUpdate ()
	{
		movement.z = ss.startThrust;
		
		time -= Time.fixedDeltaTime;
		if(time <= 0) {
			SwapState(DECEL);
		}
	}
}
