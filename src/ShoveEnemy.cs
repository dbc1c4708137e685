/*
 * Enemy shove state, named SHOVE like the player version. It picks its side from where the enemy
 * closest to the main character sits, as seen from the main character. It then activates that
 * side's finger joint and shove cap. When the animation ends it plays the shove sound and swaps to
 * ACCEL, TURBO or IDLE by input.
 */
using UnityEngine;

public class ShoveEnemy : BaseState {
    Transform rhand, lhand;
	
	GameObject enemyClosest;
	Vector3 enemyLocalPosition;
	
	
	public ShoveEnemy() {
	}
	
	public override void Awake() {
		base.Awake();
		GetSpeedStats();
		
		name = SHOVE;
		
		Transform item;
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
	
	/// <summary>
	/// Returns RIGHT only if the closest enemy's local x is positive. Zero, negative or no enemy
	/// found all give LEFT; for example, local x 1.5 gives RIGHT.
	/// </summary>
	Direction SelectDirection() {
		enemyClosest = PositionManager.instance.FindEnemyClosestToMC();
		
		Transform mainPlayerTransform = PositionManager.instance.MainCharacter.go.transform;
		
		if(enemyClosest == null) {
			return Direction.LEFT;
		} else {
			enemyLocalPosition = mainPlayerTransform.InverseTransformPoint(enemyClosest.transform.position);
			if(enemyLocalPosition.x > 0)
				return Direction.RIGHT;
		}
		return Direction.LEFT;
	}
	
	public override void Wake() {
		Direction side = SelectDirection();
		if(side == ShoveEnemy.Direction.RIGHT) {
			actionMatcher.matchCaps.Add(CapsConst.CAP_SHOVING_RIGHT);
			rhand.active = true;
		} else {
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
		// The shove sound plays when the animation has ended, just before the swap, not at Wake.
		if(!actionMatcher.avatarAnimation.IsPlaying(actionMatcher.currentAnimName)) {
			SoundEngine.Play(SoundEngine.SoundID.SFX_SHOVE);
			if(verticalAxis > 0) {
				SwapState(ACCEL);
			} else if(turboAxis > 0) {
				SwapState(TURBO);
			} else {
				SwapState(IDLE);
			}
		}
	}
	
	enum Direction {
		RIGHT, LEFT
	}
}
