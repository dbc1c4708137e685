/*
 * Drives a computer rider with the same state machine as the player, but a PathFollower2 feeds it
 * instead of the keyboard. Each fixed step checks the floor, turns the follower's axes into
 * control calls and movement, applies any pending swap, then runs the current state's FixedUpdate.
 * Its list holds Shove, StunnedEnemy and InitialThrust where the player's has ShoveEnemy, Stunned
 * and MCInitialThrust.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyStateMaster : PlayerStateMaster {
	private PathFollower2 pathFollower;
	
	public float DebugHx = 0f;
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public virtual void Awake() {
		//set the states into the list
		states = new List<BaseState>();
		states.Add(new Inactive());
		states.Add(new Idle());
		states.Add(new Accel());
		states.Add(new Decel());
		states.Add(new Brake());
		states.Add(new Turbo());
		states.Add(new Shove());
		states.Add(new Jump());
		states.Add(new Equals());
		states.Add(new KnockedR());
		states.Add(new KnockedL());
		states.Add(new StunnedEnemy());
		states.Add(new Start());
		states.Add(new InitialThrust());
		states.Add(new RaceOver());
		
		//set the current state
		if(startRiding) {
			// Index 1 is Idle, and Inactive is index 0, which matches BaseState.INACTIVE; later
			// swaps look states up by Name, not by index.
			currentState = states[1];
		} else {
			currentState = states[BaseState.INACTIVE];
		}
		
		//initialize all states
		foreach(BaseState state in states) {
			state.player = gameObject;
			state.Awake();
		}
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public override void Start() {
		base.Start();
		pathFollower = (PathFollower2)GetComponent(typeof(PathFollower2));
	}
	
	/// <summary>
	/// Raises the draw gizmos event.
	/// </summary>
	public void OnDrawGizmos() {
	}
	
	/// <summary>
	/// Raises the fixed update event.
	/// </summary>
	public override void FixedUpdate() {
		CheckFloor();
		HandleInput();
		RefreshStates();
		currentState.FixedUpdate();
	}
	
	public virtual void LateUpdate() {
		currentState.LateUpdate();	
	}
	
	public override void HandleInput() {
		DebugHx = pathFollower.horizontalAxis;
		// The horizontal axis doubles as the morph axis and the action axis is always 0, so
		// DoAction is never called from here.
		currentState.SetAxis(pathFollower.horizontalAxis, pathFollower.verticalAxis, 0, pathFollower.turboAxis, pathFollower.horizontalAxis);
		
		if(pathFollower.verticalAxis > 0)
			currentState.Gas();
		else
			currentState.Brake();
		
		if(pathFollower.turboAxis > 0) {
			if(ss.turboGauge > 0)
				currentState.Nitro();
			else
				currentState.Burnout();
		} else if(pathFollower.turboAxis == 0) {
			currentState.Burnout();
		}
		
		if(ss.turboGauge <= 0)
			currentState.Burnout();
		
		if(currentState.gravityDriven)
			currentState.Fall();
		
		currentState.Move();
	}
}
