/*
 * Enemy stunned state with no input. Wake plays the hit sound and starts the balancing cap on the
 * rightHand side; the cap then flips every 0.4 s. Once accumulated time passes 0.8 s the racer is
 * knocked down. Unlike the player version, it counts no shoves or takedowns.
 */
using UnityEngine;

public class StunnedEnemy : BaseState {
	public enum StunnedDirection {
		RIGHT, LEFT
	}
	
	public StunnedDirection currentDir;
	
	public StunnedEnemy() {
	}
	
	float balanceInterval = 0.4f;
	float balanceTime = 0.8f;
	float time = 0;
	float intervalTime = 0;
	int idx;
	
	public override void Awake() {
		base.Awake();
		name = STUNNED;
	}
	
	public override void Wake() {
		base.Wake();
		Reset();	
		
		SoundEngine.Play(SoundEngine.SoundID.SFX_SHOVING_HIT);
	}
	
	public override void Sleep() {
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
	}
	
	public override void FixedUpdate() {
		StunnedAction();
	}
	
	void Reset() {
		time = 0;
		if(rightHand) {
			currentDir = StunnedDirection.RIGHT;
			actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_RIGHT);
			actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
		} else {
			currentDir = StunnedDirection.LEFT;
			actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_LEFT);
			actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
		}
	}
	
	protected void StunnedAction() {
		intervalTime += Time.deltaTime;
		
		// Time grows by each whole swing, and each swing adds just over 0.4 s. The second swing
		// therefore passes 0.8 s and knocks down: KNOCKED_L when rightHand is set, otherwise
		// KNOCKED_R.
		if(intervalTime > balanceInterval) {
			time += intervalTime;
			intervalTime = 0;
			idx++;
			
			if(currentDir == StunnedDirection.LEFT) {
				currentDir = StunnedDirection.RIGHT;
				actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_RIGHT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
			} else {
				currentDir = StunnedDirection.LEFT;
				actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_LEFT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
			}
			
			if(time > balanceTime) {
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
				if(rightHand) {
					SwapState(KNOCKED_L);
				} else {
					SwapState(KNOCKED_R);
				}
			}
		}
	}
}
