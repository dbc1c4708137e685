/*
 * Player stunned state, in which the rider rocks the StunnedHorizontal axis to regain balance.
 * Wake resets counters, sets the balancing cap by rightHand and counts a shove taken. Each physics
 * step flips the balancing cap every interval and counts direction changes. Enough changes return
 * the rider to ACCEL, TURBO or IDLE; running out of time knocks them down.
 */
using UnityEngine;

public class Stunned : BaseState {
	public enum StunnedDirection {
		RIGHT, LEFT
	}
	
	public StunnedDirection currentDir;
	
	public Stunned() {
	}
	
	int balanceIntervalCount = 6;
	float balanceTotalTime = 1.5f;
	float time = 0;
	float balanceInterval;
	float intervalTime = 0;
	int idx;
	
	public override void Awake() {
		base.Awake();
		name = STUNNED;
		
		// 1.5 s over 6 intervals gives a 0.25 s swing.
		balanceInterval = balanceTotalTime / balanceIntervalCount;
	}
	
	public override void Wake() {
		base.Wake();
		Reset();	
		
		FinishLineTrigger.shoveTaken++;
		SoundEngine.Play(SoundEngine.SoundID.SFX_SHOVING_HIT);
	}
	
	int currentDirectionCount = 0;
	float axis;
	bool sameRight = false, sameLeft = false;
	bool must = false;
	
	public override void Sleep() {
		base.Sleep();
		actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
		actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
	}
	
	public override void FixedUpdate() {
		StunnedAction();
	}
	
	void Reset() {
		idx = 0;
		time = 0;
		// RightHand picks which balancing cap the stun starts with.
		if(rightHand) {
			currentDir = StunnedDirection.RIGHT;
			actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_RIGHT);
			actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
		} else {
			currentDir = StunnedDirection.LEFT;
			actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_LEFT);
			actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
		}
		
		currentDirectionCount = 0;
		must = false;
		sameRight = false;
		sameLeft = false;
	}
	
	protected void StunnedAction() {
		// Called from FixedUpdate, where Time.deltaTime returns the fixed step.
		intervalTime += Time.deltaTime;
		
		axis = Input.GetAxisRaw("StunnedHorizontal");
		
		
		// A direction counts only when it differs from the last one latched. Holding left for many
		// frames and then pressing right counts two; releasing to zero does not clear the latch.
		if(axis < 0) {
			if(!sameLeft) {
				sameLeft = true;
				sameRight = false;
				must = true;
			}
		}
		
		if(axis > 0) {
			if(!sameRight) {
				sameRight = true;
				sameLeft = false;
				must = true;
			}
		}
		
		if(must) {
			must = false;
			currentDirectionCount++;
			// Reaching GameInfo.balanceDirectionCount recovers the rider, choosing ACCEL, TURBO or
			// IDLE from input.
			if(currentDirectionCount >= GameInfo.balanceDirectionCount) {
				currentDirectionCount = 0;
				
				SoundEngine.Play(SoundEngine.SoundID.SFX_REGAIN_BALANCE);
				
				if(verticalAxis > 0) {
					SwapState(ACCEL);
				} else if(turboAxis > 0) {
					SwapState(TURBO);
				} else {
					SwapState(IDLE);
				}
			}
		}
		
		// Time grows only when a swing completes, so knock-down is checked once per swing. With a
		// 0.02 s step each swing adds about 0.26 s, so the sixth swing reaches about 1.56 s.
		if(intervalTime > balanceInterval) {
			time += intervalTime;
			intervalTime = 0;
			
			if(currentDir == StunnedDirection.LEFT) {
				currentDir = StunnedDirection.RIGHT;
				actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_RIGHT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
			} else {
				currentDir = StunnedDirection.LEFT;
				actionMatcher.matchCaps.Add(CapsConst.CAP_BALANCING_LEFT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
			}
			
			// Once the total passes 1.5 s the rider is knocked down (KNOCKED_L or KNOCKED_R by rightHand)
			// and a takedown is counted.
			if(time > balanceTotalTime) {
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_RIGHT);
				actionMatcher.matchCaps.Remove(CapsConst.CAP_BALANCING_LEFT);
				FinishLineTrigger.takedownsTaken++;
				if(rightHand) {
					SwapState(KNOCKED_L);
				} else {
					SwapState(KNOCKED_R);
				}
			}
		}
	}
}
