using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Integer ids for every rider state. Each state stores its id in name, and the state master looks
/// states up by that id when swapping, so each id must belong to exactly one state in a master's
/// list.
/// </summary>
public class BaseState {
	public const int INACTIVE       = 0;
	public const int START          = 1;
	public const int IDLE           = 2;
	public const int ACCEL          = 3;
	public const int DECEL          = 4;
	public const int BRAKE          = 5;
	public const int TURBO          = 6;
	public const int SHOVE          = 7;
	public const int JUMP           = 8;
	public const int KNOCKED_R      = 9;
	public const int KNOCKED_L      = 10;
	public const int STUNNED        = 11;
	public const int EQUALS         = 12;
	public const int INITIAL_THRUST = 13;
	public const int RACEOVER       = 14;
	
	/// <summary>
	/// Marks "no pending swap" in swapTo and "not yet named" in name, until a subclass assigns its
	/// id.
	/// </summary>
	private const int NONE = -1;
	public SpeedStats ss;
	
	// One of the update values, this one varies by the speed of the player
	// So, it needs to be accessed by all of the states.
	public float currentTurnValue = 0f;
	
	/// <summary>
	/// Set by SwapState and cleared only by Sleep. While it is true, later swap requests from the
	/// same state are ignored.
	/// </summary>
	protected bool mustSwap = false;
	
	protected BaseState lastState;

	protected Vector3 direction;
	
	public GameObject player;
	
	public CharacterController controller;
	
	public Vector3 movement;

	
	// used for enemy cps fall checks
	private RaycastHit rayHit;

	
	public bool gravityDriven = true;
	
	protected ActionMatcher actionMatcher;
	
	protected int swapTo = NONE;
	protected int name   = NONE;
	
	//
	// INPUT
	//
	
	public float horizontalAxis = 0f;
	public float verticalAxis   = 0f;
	public float actionAxis     = 0f;
	public float turboAxis      = 0f;
	public float morphHorizontalAxis    = 0f;
	
	// need this to check the hand of the morph state
	public bool rightHand = false;
	
	private Morph morph;
	
	//
	// Some variables used for common movement for all applicable states
	//
	
	// the speed decrease when slowing down, in PERCENT
	// used only with the Brake and Deccel states
	public float reduceFactor = 100f;
	
	// the player's current moment speed
	public float currentSpeed = 6f;
	
	// Used in Update, while in the Accel state to check if the caps
	// have been added already, to avoid calling avatarAnimation lots of times.
	private int prevCap = 3; // Morph 3 = morphState_carvingIdle
	private float axisX;
	
	//
	// MOVEMENT VALUES
	//
	
	private int MOVE_LEFT   = 0;
	private int MOVE_CENTER = 1;
	private int MOVE_RIGHT  = 2;
	
	private float ivalue;
	private int prevName;
	
	/// <summary>
	/// Rows follow MOVE_LEFT, MOVE_CENTER and MOVE_RIGHT; entries 3, 4 and 5 are the carving caps
	/// used by CheckMophingCaps.
	/// </summary>
	private int[,] transitions = new int [3,11] {
/* 0 */		{NONE, 4     , 4  , NONE, NONE, NONE, NONE, NONE, NONE, NONE, NONE},
/* 1 */		{NONE, 3     , 3  , NONE, NONE, NONE, NONE, NONE, NONE, NONE, NONE},
/* 2 */		{NONE, 5     , 5  , NONE, NONE, NONE, NONE, NONE, NONE, NONE, NONE}
	};
	public BaseState() {
		
	}
	
	/// <summary>
	/// movement is in the rider's local space and in units per second. Scaling by deltaTime and
	/// then transforming by the rider's rotation makes z always push along the rider's forward.
	/// </summary>
	public void Move() {
		Vector3 localMovement =  movement * Time.deltaTime;
		
		localMovement = player.transform.TransformDirection(localMovement);
		
		controller.Move(localMovement);
	}
	
	/// <summary>
	/// Applies a constant downward pull of 18.8 units per second, with no acceleration. Callers
	/// skip it for states that clear gravityDriven.
	/// </summary>
	public void Fall() {
		if (controller != null)
			controller.Move(Vector3.down*18.8f*Time.deltaTime);
	}
	
	// used by a couple of states to lean the avatar to the side of the morph axis
	public void LeanAnim(string left, string right, int capLeft, int capRight) {
		if (morphHorizontalAxis < 0) {
			actionMatcher.matchCaps.Remove(capRight);
			actionMatcher.matchCaps.Add(capLeft);
			actionMatcher.avatarAnimation[left ].time = actionMatcher.avatarAnimation[left ].length * Mathf.Abs(morphHorizontalAxis);
		} else if (  morphHorizontalAxis > 0) {
			actionMatcher.matchCaps.Remove(capLeft);
			actionMatcher.matchCaps.Add(capRight);
			actionMatcher.avatarAnimation[right].time = actionMatcher.avatarAnimation[right].length  * Mathf.Abs(morphHorizontalAxis);
		} else if ( morphHorizontalAxis == 0) {
			actionMatcher.avatarAnimation[right].time = 0f;
			actionMatcher.avatarAnimation[left ].time = 0f;
			actionMatcher.matchCaps.Remove(capRight);
			actionMatcher.matchCaps.Remove(capLeft);
		}
		
	}
	
	//
	// CONTROL FUNCTIONS
	//
	public virtual void Gas() {}
	public virtual void Brake() {}
	public virtual void Nitro() {}
	public virtual void Burnout() {}
	public virtual void Turn() {}
	public virtual void DoAction() {}
	public virtual void DoJump() {}
	public virtual void Shove() {}
	
	// used to knock down the player
	public virtual void KnockedR() {}
	
	// used to knock back the player
	public virtual void KnockedL() {}
	
	// used to stun player
	public virtual void Stunned() {
		SwapState(STUNNED);
	}

	public virtual void Deactivate() {
		SwapState(INACTIVE);
	}
	
	//
	// STATE FUNCTIONS
	//
	public bool MustSwap {
		get{return mustSwap;}
	}
	
	public int SwapTo {
		get{return swapTo;}
	}
	
	public int Name {
		get{return name;}
	}
	
	public BaseState LastState {
		get{return lastState;}
		set{lastState = value;}
	}
	
	/// <summary>
	/// Called once per physics step by the master, before the control callbacks, so Gas, Brake and
	/// the others read this step's axes.
	/// </summary>
	public void SetAxis(float h, float v, float a, float t, float m) {
		horizontalAxis = h;
		verticalAxis = v;
		actionAxis = a;
		turboAxis = t;
		
		morphHorizontalAxis = m;
	}
	
	public virtual void Wake() {}
	
	/// <summary>
	/// Clears the pending request so the state can be re-entered later without swapping away
	/// immediately.
	/// </summary>
	public virtual void Sleep() {
		mustSwap = false;
		swapTo = NONE;
	}
	
	/// <summary>
	/// The first request wins. A second SwapState call before the master swaps and calls Sleep is
	/// dropped, so an earlier knock or stun is not overwritten by later input.
	/// </summary>
	public virtual void SwapState(int nextState) {
		if (!mustSwap) {
			mustSwap = true;
			swapTo = nextState;
		}
	}
	
	//
	// MONOBEHAVIOR FUNCTIONS
	//
	public virtual void Awake() {
		//get the character controller
		controller = (CharacterController)player.GetComponent(typeof(CharacterController));
		actionMatcher = (ActionMatcher)player.GetComponent(typeof(ActionMatcher));
	}
	
	public virtual void RaceOver() {
		SwapState(RACEOVER);
	}
	
	public virtual void Start() {
	}
	
	public virtual void OnEnable() {
		
	}
	
	public virtual void OnDisable() {
		
	}
	
	public virtual void FixedUpdate() {
		
	}
	
	public virtual void Update() {
		
	}
	
	public virtual void LateUpdate() {
		
	}
	
	public virtual void OnCollide() {
	}
	
	// FOR CPUs, ON FIXED UPDATE, THE HANDLE INPUT ON PLAYERSTATEMASTER IS CALLED
	// BEFORE THE STATE IS READY, NOT ON UPDATE, AND IN THE POSITIONMANAGER ASSIGNMENT
	// WHERE THE SPEEDSTATS ARE ASSIGNED CORRECTLY
	public void GetSpeedStats() {
		ss = player.GetComponent(typeof(SpeedStats)) as SpeedStats;
	}
	public void GetMorphComponent() {
		morph = player.GetComponent(typeof(Morph)) as Morph;
	}
	
	// this function must be called on the update function of all physics states
	// that handle morphing animations (those that get the morph component)
	//
	// 3: morphState_carvingIdle, 4: morphState_carvingIdle_left and 5: morphState_carvingIdle_right
	protected void CheckMophingCaps() {
		axisX = Input.GetAxis("MorphHorizontal");
		actionMatcher.inputDirection.x = axisX;
		
		switch(name) {
		case BaseState.ACCEL:
		case BaseState.IDLE :
			if (axisX > 0) {
				if (prevCap != 5) {
					actionMatcher.matchCaps.Add(5);
					actionMatcher.matchCaps.Remove(4);
					actionMatcher.matchCaps.Remove(3);
					prevCap = 5;
				}
			} else if (axisX < 0) {
				if (prevCap != 4) {
					actionMatcher.matchCaps.Add(4);
					actionMatcher.matchCaps.Remove(5);
					actionMatcher.matchCaps.Remove(3);
					prevCap = 4;
				}
			} else {
				if (prevCap != 3) {
					actionMatcher.matchCaps.Add(3);
					actionMatcher.matchCaps.Remove(4);
					actionMatcher.matchCaps.Remove(5);
					prevCap = 3;
				}
			}
			
			break;
		}
		
		morph.MorphUpdate(Mathf.Abs(axisX));
	}
}
