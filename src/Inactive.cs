/*
 * Holds the rider still with no animation caps until the options help is hidden, then asks for
 * START; Sleep drops that subscription.
 */
using System;
using UnityEngine;

public class Inactive : BaseState {
	public Inactive() {
		name = INACTIVE;
	}
	
	public override void Start() {
		Options.instance.HideHelp += new OptionsHandler(showCountdown);
	}
	
	public override void Wake() {
		movement = Vector3.zero;
		actionMatcher.matchCaps.Clear();
	}
	
	public override void Sleep() {
		base.Sleep();
		
		Options.instance.HideHelp -= new OptionsHandler(showCountdown);
	}
	
	private void showCountdown(System.Object sender) {		
		SwapState(START);
	}
}
