using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Owns one instance of every state, routes Unity callbacks to the current one, and applies swaps
/// requested by any state.
/// </summary>
public class PlayerStateMaster : MonoBehaviour {
	protected RaycastHit rayHit;
	
	// used for CC raycasting, determines how much the player will tilt on the track's slopes.
	// for the smooth change between the tilts (CheckFloor), it's necessary to store the slope's
	// position, so we know on the next fixedUpdate if we're going down or up, Y position gets how
	// much we move in that axis.
	protected float posy;
	
	protected float dampVel;
	
	public CharacterController controller;
	
	public List<BaseState> states;
	
	public float turnMultiplier = 0.7f;
	
	public float turnOffsetMin = 0.9f;
	public float turnOffsetMax = 1.1f;
	
	public BaseState currentState;
	
	/// <summary>
	/// Layer mask for layer 13, the track. OnControllerColliderHit compares against the same layer
	/// number.
	/// </summary>
	private int trackLayer = 1 << (int)Constants.Layers.Track;
	public bool startRiding = false;
	
	[HideInInspector]
	public float jumpForce;
	
	public int turboGauge = 0;
	
	public PlayerStateMaster lastShovedBy;
	
	private float iSpeedValue;
	
	public float turnValue;
	
	private Vector3 clampFwd;
	private Vector3 tmpFwd;
	
	private int currentRailPoint = 0;
	
	// the last waypoint the player was on
	public WayPointGenerator rail;
	
	private float deltaAngle;
	
	// the maximum angle difference between the player and the rail
	private float smooth = 0.3f; // the faster the curve, the sharper it looks (lower values)
	private float maxAngle = 75f;

	
	//
	// TEMP VARIABLES
	//
	
	// whether or not the comparison returns positive, negative, or zero
	private float angle;
	private float dir;
	
	
	// inverse vector of the clampFwd, just used to see if the clampfwd is to the right
	// or to the left of the car
	private Vector3 tmpInverse;
	
	private float yVelocity;
	private Vector3 vtmp;
	
	// used to see if the player is on the last checked point still or not
	private bool checkNext = false;
	
	// the percent of speed kept when moving uphill, applied as the current state's reduceFactor
	public float speedPercentUphill = 1f;
	
	// the player's transform
	private Transform t;
	
	// the plane is positioned in same position as the rail point,
	// but is rotated to the rotation of that waypoint
	private Plane plane;
	
	// speed reduce in percent
	private float currentReduce;
	
	private float vx;
	
	protected SpeedStats ss;
	
	//
	// MONOBEHAVIORS
	//
	public virtual void Awake() {
		//set the states into the list
		states = new List<BaseState>();
		states.Add(new Inactive());
		states.Add(new Idle());
		states.Add(new Accel());
		states.Add(new Decel());
		states.Add(new Brake());
		states.Add(new Turbo());
		states.Add(new ShoveEnemy());
		states.Add(new Jump());
		states.Add(new Equals());
		states.Add(new KnockedR());
		states.Add(new KnockedL());
		states.Add(new Stunned());
		states.Add(new Start());
		states.Add(new MCInitialThrust()); // same as Enemy's initialThrust, but that class needs to inherit from cMonsters 
		states.Add(new RaceOver());
		
		//set the current state
		if(startRiding) {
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
	public virtual void Start() {
		ss = GetComponent<SpeedStats>();
		
		foreach(BaseState state in states) {
			state.Start();
		}
	}
	
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public void OnEnable() {
		currentState.OnEnable();
	}
	
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	public void OnDisable() {
		currentState.OnDisable();
	}
	
	/// <summary>
	/// Raises the fixed update event.
	/// </summary>
	public virtual void FixedUpdate() { // virtual for enemyStateMaster, it has its own HandleInput function
		CheckFloor();
		HandleInput();
		
		RefreshStates();
		currentState.FixedUpdate();
		
		
		
		// animation is clamped in currentTurnValue
		float magnitude = currentState.movement.magnitude;
		float magnitud2 = 0;
		
		// fraction of the current speed between the min and the max speed
		magnitud2 = (magnitude - ss.minSpeed) / (ss.maxSpeed - ss.minSpeed);
		
		// Maps the fraction 0 → -1, 0.5 → +1, 1 → -1. So the sine term peaks at mid speed and is
		// lowest at both ends.
		float sin = Mathf.Sin(magnitud2 * Mathf.PI * 2 - Mathf.PI/2);
		
		// Example: with the fraction at 0.5, the turn value is turnMultiplier plus the midpoint
		// between turnOffsetMin and turnOffsetMax. The offset term itself rises linearly from min
		// to max with speed.
		currentState.currentTurnValue = sin * GameInfo.turnMultiplier + (magnitud2 * (GameInfo.turnOffsetMax - GameInfo.turnOffsetMin) + GameInfo.turnOffsetMin);
		
		ClampRotation();
	}
	
	/// <summary>
	/// Clamps the rotation.
	/// </summary>
	private void ClampRotation() {

		// this is for a bad link used with immediate mode, sometimes if I don't load
		// the rail from the menu, but directly into scene, the rail assignment is not
		// done correctly, so I have to do it manually again
		if(rail == null) {
			GameObject railObject = GameObject.FindGameObjectWithTag("Rail");
			rail = railObject != null ? railObject.GetComponent<WayPointGenerator>() : null;
			
			// didn't work, do more checking so the exception warning doesn't print
			if(rail == null)
				return;
		}

		// if we're done, stop computation
		if(currentRailPoint + 1 >= rail.waypoints.Length) {
			return;
		}
		
		CheckRailPoint();
		
		// clampFwd is the line from the current rail point to the next one
		clampFwd = rail.waypoints[currentRailPoint + 1].gameObject.transform.position - rail.waypoints[currentRailPoint].transform.position;
		
		// use the player's forward (and not CC.vel, because with the
		// controller velocity => cc.vel = vec3.zero, no redirection will be happening.)
		tmpFwd = transform.forward;
		tmpFwd.y = 0;
		
		// fix it to output smooth values
		clampFwd = Vector3.Normalize(clampFwd);
		clampFwd.y = 0;
		
		// angle between the clamp line and the player, for checking if it exceed the relative
		// angle between the waypoint and the player's.
		angle = Vector3.Angle(tmpFwd, clampFwd);

		
		// rotate the player towards the direction of the waypoint if
		// the angle is bigger than the maxAngle
		if(angle > maxAngle) {	
			// how much the angle difference is reduced if it's greater than it should be
			// with the waypoints
			deltaAngle = angle - maxAngle;
			
			// left or right, the player rotates to the rail point, never to the opposite
			// side in which it's oscillating, we've to rotate it if the waypoint is on the left
			// or on the right of the player
			tmpInverse = transform.InverseTransformPoint(clampFwd);
			
			// thanks to the inverse, if the z is positive, it means we're getting to the
			// left, and is negative if to the right
			if(tmpInverse.z > 0) {
				dir = -1;
			}
			else {
				dir = 1;
			}
			
			vtmp = transform.eulerAngles;
			vtmp.y = Mathf.SmoothDampAngle(transform.eulerAngles.y, rail.waypoints[currentRailPoint].transform.eulerAngles.y, ref yVelocity, smooth);
			transform.eulerAngles = vtmp;
		}
	}
	
	/// <summary>
	/// Checks the rail point, sometimes we need to skip points because we were skipping them,
	/// as we're going from start to finish, the currentRailPoint goes in front of us always, 
	/// seeing which one is next used to modify the clamping (the current point can be 4, and
	/// if we're in between 3 and 4, we might want to be looking at 4 instead of 3), so we'll
	/// always be using the right Z point to clamp.
	/// 
	/// This prevents an annoying extra angle show.
	/// 
	/// It has its own transforms to put the plane in place for that Rail Point.
	/// </summary>
	private void CheckRailPoint() {
		
		checkNext = false;
		
		do {
	
			t = rail.waypoints[currentRailPoint].transform;

			// is positioned on that waypoint, its normal is the forward direction of the car
			// so DotProduct can check on which side we're at
			plane.SetNormalAndPosition(t.forward, t.position);

			// check if the player has already passed the waypoint; the last segment is as far as it goes
			checkNext = plane.GetSide(transform.position) && currentRailPoint + 2 < rail.waypoints.Length;

			if(checkNext)
				currentRailPoint = currentRailPoint + 1;
			
		} while(checkNext);
		
	}
	
	/// <summary>
	/// Checks the floor, used to rotate the player on the Z when there are inclinations on the
	/// on the map, this moves we the velocity, and not with the forward vector of the player
	/// as the user can be going forward but the rotation undershows and starts moving on the
	/// Z axis which should mean forward = wrong. This function gets the velocity on where
	/// we're going, and smoothly rotates the player to face down-hill where it's going, but
	/// only if velocity's magnitude is greater than zero.
	/// </summary>
	public virtual void CheckFloor() {
		//cast ray to see if on the ground
		float goTo = 0;
		if (currentState.Name != BaseState.JUMP) {
			// Casts only 0.3 units down against the track layer. When nothing is hit, goTo stays 0
			// and the rider eases back to level.
			if(Physics.Raycast(transform.position,Vector3.down, out rayHit, 0.3f, trackLayer)) {
				goTo = Vector3.Angle(rayHit.normal, Vector3.up);

				// posy holds last step's height. Being higher now means climbing, so the pitch
				// sign flips and the uphill speed percent is applied.
				if(posy < transform.position.y) { // we're going up (movement down)
					goTo *= -1;

					currentState.reduceFactor = speedPercentUphill;

				} else			
					currentState.reduceFactor = 100;
			}
			
			
			// grabbing the player rotation
			Vector3 localMove = controller.velocity;
			
			// only use the velocity if it's not zero, so the character doesn't face downwards upwards
			if(localMove != Vector3.zero) {
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(localMove), 0.2f);
			}
			
			// Pitch is smoothed toward the slope angle over about 0.5 s instead of snapping.
			float z = transform.eulerAngles.x;

			z = Mathf.SmoothDampAngle(z, goTo, ref dampVel, 0.5f);
			transform.eulerAngles = new Vector3(z,transform.eulerAngles.y,transform.eulerAngles.z);
			
			// so we can check if we're going down or up
			posy = transform.position.y;
			
			// for bounce
			Vector3 n = rayHit.normal;
			n.y = 0.0f;
			n = n.normalized;
	
		}

	}
	
	public virtual void Update() {
		currentState.Update();
	}
	
	public virtual void LateUpdate() {
		currentState.LateUpdate();
	}
	
	/// <summary>
	/// Only hits on layer 13 are forwarded. Jump uses this to detect landing.
	/// </summary>
	public void OnControllerColliderHit(ControllerColliderHit hit) { // this is only for respawn game objects
		if(hit.collider.gameObject.layer == (int)Constants.Layers.Track) {
			currentState.OnCollide();
		}
	}
	
	//
	// CONTROL FUNCTIONS
	//
	public virtual void HandleInput() {
		// vx ramps by one per second of holding and is kept in -1..1. From zero, holding up for
		// 0.5 s gives 0.5.
		if (Input.GetKey(KeyCode.UpArrow)) {
			vx += Time.fixedDeltaTime;
			
		} else if (Input.GetKey(KeyCode.DownArrow)){
			vx -= Time.fixedDeltaTime;
		}
		
		vx = Mathf.Clamp(vx, -1, 1);
		
		currentState.SetAxis(Input.GetAxisRaw("Horizontal"), 
			vx, 
			    Input.GetAxisRaw("Action")  , 
			    Input.GetAxisRaw("Turbo"), 
			    Input.GetAxis("MorphHorizontal")
		) ;
		
		// Gas and Brake use the raw vertical axis, not the ramped vx, so one of them is called
		// every step.
		if (Input.GetAxisRaw("Vertical") > 0)
			currentState.Gas();
		else {
			currentState.Brake();
		}
		
		if (Input.GetAxisRaw("Horizontal") != 0)
			currentState.Turn();
		
		// Releasing turbo or running the gauge dry both call Burnout. Nitro is only offered with
		// gauge left.
		if (Input.GetAxisRaw("Turbo") > 0) {
			if (ss.turboGauge > 0)
				currentState.Nitro();
			else
				currentState.Burnout();
		} else if (Input.GetAxisRaw("Turbo") == 0) {
			currentState.Burnout();
		}
		
		if (ss.turboGauge <= 0)
			currentState.Burnout();
		
		// Action (shove) input is only routed in race mode, where there are riders to shove.
		if(GameInfo.currentGameMode == GameInfo.GameMode.Normal && Input.GetAxisRaw("Action") > 0)
			currentState.DoAction();
		
		if(currentState.gravityDriven)
			currentState.Fall();
			
		currentState.Move();
	}
	
	public void SwapToMenu() {
		Application.LoadLevel((int)Levels.MENU);
	}
	
	/// <summary>
	/// Every state is checked, not just the current one. A state that is not current but still has
	/// a pending request (for example, Inactive's event handler) also triggers a swap.
	/// </summary>
	public void RefreshStates() {
		foreach(BaseState state in states) {
			if(state.MustSwap) {
				SwapStates(state.SwapTo);
			}
		}
	}
	
	private void SwapStates(int nextState) {
		BaseState baseState = null;
		BaseState lState = null;
		
		foreach(BaseState state in states) {
			if(state.Name == nextState) {
				baseState = state;
				break;
			}
		}
		
		currentState.Sleep();
		lState = currentState;
		currentState = baseState;
		currentState.LastState = lState;
		// Movement carries over, so speed and drift continue smoothly across a state change.
		currentState.movement = lState.movement;
		// so do this step's axes, which Wake may read (Shove takes its side from them)
		currentState.SetAxis(lState.horizontalAxis, lState.verticalAxis, lState.actionAxis, lState.turboAxis, lState.morphHorizontalAxis);
		
		currentState.Wake();
	}
	
	private void OnGUI() {
	}
}
