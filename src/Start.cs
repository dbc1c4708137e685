using UnityEngine;

/// <summary>
/// Initial state (START); Wake does nothing.
/// </summary>
public class Start : BaseState {
	
	public Start() {
	}
	
	public override void Awake() {
		base.Awake();
		name = START;
	}
	
	public override void Wake() {
	}
}
