/*
 * Tags itself EQUALS on Awake; all other behaviour is BaseState's defaults.
 */
using UnityEngine;

public class Equals : BaseState {
	public Equals() {
	}
	
	public override void Awake () {
		base.Awake ();
		name = EQUALS;
	}
}
