/*
 * Flies a rider along a ballistic arc with a randomly chosen trick animation. It lands once the
 * track is close, both clips have played and a downward track hit is seen. Wake sets the launch,
 * FixedUpdate integrates it, LateUpdate walks the jump cap and then the landing cap, and OnCollide
 * supplies the grounded flag. The next state follows the held input.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class Jump : BaseState {
	public bool doJump = false;
	private float momentum;
	private PlayerStateMaster psm;
	
	private int layer = 1 << (int)Constants.Layers.Track;
	private bool readyToLand = false;
	private RaycastHit hit;
	
	private int[] jumpCaps = {CapsConst.CAP_TRICK_01_JUMP, CapsConst.CAP_TRICK_02_JUMP, CapsConst.CAP_TRICK_03_JUMP, CapsConst.CAP_TRICK_04_JUMP};
	private int[] landCaps = {CapsConst.CAP_TRICK_01_LANDING, CapsConst.CAP_TRICK_02_LANDING, CapsConst.CAP_TRICK_03_LANDING, CapsConst.CAP_TRICK_04_LANDING};
	
	private string[] jumpNames = {"trick01_JumpIdle", "trick02_JumpIdle", "trick03_JumpIdle", "trick04_JumpIdle"};
	private string[] landNames = {"trick01_Landing", "trick02_Landing", "trick03_Landing", "trick04_Landing"};
	
	private int currentCap;
	
	private bool grounded = false;
	public bool jumpAnimEnded = false;

	public Vector3 velocity = Vector3.zero;
	
	public Jump() {
	}
	
	public override void Awake ()
	{
		base.Awake();
		name = JUMP;
		// The master skips Fall for this state; the vertical motion comes from velocity instead.
		gravityDriven = false;
		GetSpeedStats();
		
		psm = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
	}
	
	public override void Wake() {
		
		// the score for a takedown is awarded when the knocked state is entered,
		// so the last shover is forgotten once the enemy jumps
		EnemyStateMaster esm;
		if((esm = player.GetComponent<EnemyStateMaster>()) != null) {
			esm.lastShovedBy = null;
		}
		
		velocity.y = psm.jumpForce;
		// Part of the takeoff speed is carried through the air: at movement.z 20 and
		// momentumFactor 0.5, the flight speed is jumpSpeed.z plus 10.
		momentum = movement.z * ss.momentumFactor;
		grounded = false;
		
		// Integer Random.Range excludes its maximum, so this picks trick 0 to 3. The pick narrows
		// to 2 or 3 when ramp falls under the threshold; with movement.z 10 and maxSpeed 40, ramp
		// is 25.
		currentCap = UnityEngine.Random.Range(0, 4);

		// ramp percentage to check the medium speed, below this,
		// only the higher tricks are randomly set
		float ramp = movement.z * 100 / ss.maxSpeed;
		if(ramp < ss.minPercentSpeedForLowTrick) {
			currentCap = UnityEngine.Random.Range(2, 4);
		}
		
		if(psm.gameObject.layer == (int)Constants.Layers.MainCharacter) {
			// Only the main character plays a trick sound: index 3 sounds bad, and lower ones
			// sound good.
			if(currentCap > 2) {
				SoundEngine.Play(SoundEngine.SoundID.SFX_TRICK_BAD);
			}
			else {
				SoundEngine.Play(SoundEngine.SoundID.SFX_TRICK_GOOD);
			}
		}
		
		actionMatcher.matchCaps.Add(jumpCaps[currentCap]);
		
		readyToLand = false;
		jumpAnimEnded = false;
	}
	
	public override void Sleep() {
		base.Sleep();
			movement.y = 0;
			actionMatcher.matchCaps.Clear();
	}
	
	
	public override void FixedUpdate ()
	{
		if (Physics.Raycast(player.transform.position, Vector3.down, out hit, 0.5f, layer)) {
			readyToLand = true;
		}
		
		movement.z = ss.jumpSpeed.z + momentum;
		movement.y = velocity.y;
			
		// Gravity is applied after movement.y is taken, so each step uses the previous step's
		// vertical speed.
		velocity += Vector3.down * 9.8f * Time.deltaTime;
			
	}
	
	public override void LateUpdate ()
	{
		if(readyToLand)
		{
			float totalTime = actionMatcher.avatarAnimation[jumpNames[currentCap]].length;
			float currentTime = actionMatcher.avatarAnimation[jumpNames[currentCap]].time;
			
			// jumpAnimEnded latches, so once the jump clip has passed its length, the landing swap
			// keeps running each frame.
			if(currentTime > totalTime) {
					jumpAnimEnded = true;
			}
				
			if(jumpAnimEnded) {
				
				// swap the jump cap for the landing cap
				actionMatcher.matchCaps.Remove(jumpCaps[currentCap]);
				actionMatcher.matchCaps.Add(landCaps[currentCap]);
				
				// last check
				totalTime = actionMatcher.avatarAnimation[landNames[currentCap]].length;
				currentTime = actionMatcher.avatarAnimation[landNames[currentCap]].time;
				
				if(currentTime > totalTime && grounded) {
					// go as you input, not force
					
					if(verticalAxis > 0)
						SwapState(ACCEL);
					else if(turboAxis > 0)
						SwapState(TURBO);
					else
						SwapState(IDLE);
				}
			}
			
		}
	}
	
	public override void OnCollide ()
	{
		if(movement.y < 0)
			grounded = true;
	}
	
}
