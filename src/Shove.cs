/*
 * Player shove state. Awake finds the two index-finger joints under the player and deactivates
 * them. Wake activates the joint on the side of horizontal input and adds the matching shove cap;
 * Sleep removes both caps and deactivates both joints. While active, sideways movement follows
 * input at the minimum turn rate.
 */
using UnityEngine;

public class Shove : BaseState {
    Transform rhand, lhand;
	
	
	public Shove() {
	}
	
	public override void Awake() {
		base.Awake();
		GetSpeedStats();
		
		name = SHOVE;
		
		Transform item;
		// Joints are matched by exact name, and both must exist or the active calls below fail.
		Component[] child = player.gameObject.GetComponentsInChildren(typeof(Transform));
		foreach(var c in child) {
			item = (Transform)c;
			if(item.name == "player_lf_index_a_jnt")
				lhand = item;
			if(item.name == "player_rt_index_a_jnt")
				rhand = item;
		}
		lhand.active = false;
		rhand.active = false;
	}
	
	public override void Wake() {
		// With zero horizontal input, neither a cap nor a hand is enabled.
		if(horizontalAxis > 0) {
			actionMatcher.matchCaps.Add(CapsConst.CAP_SHOVING_RIGHT);
			rhand.active = true;
		} else if(horizontalAxis < 0) {
			actionMatcher.matchCaps.Add(CapsConst.CAP_SHOVING_LEFT);
			lhand.active = true;
		}
	}
	
	public override void Sleep() {
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SHOVING_RIGHT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_SHOVING_LEFT);

		lhand.active = false;
		rhand.active = false;
	}
	
	public override void FixedUpdate() {
		movement.x = horizontalAxis * ss.minTurn;
	}
	
	public override void LateUpdate () {
		// Leaves only after the shove animation finishes, choosing ACCEL, TURBO or IDLE from the
		// vertical and turbo input.
		if(!actionMatcher.avatarAnimation.IsPlaying(actionMatcher.currentAnimName)) {
			if(verticalAxis > 0) {
				SwapState(ACCEL);
			} else if(turboAxis > 0) {
				SwapState(TURBO);
			} else {
				SwapState(IDLE);
			}
		}
	}
}
