using UnityEngine;

/// <summary>
/// Initial state with id 1; Wake does nothing.
/// </summary>
public class Start : BaseState {
	
	public Start() {
	}
	
	public override void Awake() {
		base.Awake();
		name = 1;
	}
	
	public override void Wake() {
	}
}
