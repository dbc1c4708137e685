using UnityEngine;

// this is used to have a state which inherits from BaseState, as the cCharacterMonster
// inherits from BaseState too, so we don't depend on the Enemy State Master
public class MCInitialThrust : BaseState {
	public MCInitialThrust() {
	}
	
	public override void Awake() {
			base.Awake();
			GetSpeedStats();
			name = INITIAL_THRUST;
	}
	
	public override void Wake() {
			movement.z = ss.startThrust;
	}
	
	/// <summary>
	/// The thrust lasts a single physics step before handing over to Decel.
	/// </summary>
	public override void FixedUpdate() {
		SwapState(DECEL);
	}
}
