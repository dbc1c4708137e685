/*
 * Steers one AI car along the waypoints by writing horizontalAxis, verticalAxis and turboAxis.
 * Update runs a timed state machine. FixedUpdate turns the gap between the car's yaw and the
 * heading last set by Rotate into steering, sets speed and advances the target waypoint, and its
 * CheckTargetPoint switches to End near the last target. Each yes-or-no roll compares against
 * PlayerAIStats, six values from 0 to 1 that AIManager replaces and StatModifier scales.
 */
using System;
using UnityEngine;

public partial class PathFollower2 : MonoBehaviour
{
	public	float			initialMaxSpeed, distanceForTurbo;
	Vector3[]		targetsPoints;
	Vector3[]		middlePoints;
	slope[]			slopesTarget;
	int				currentMiddlePoint;
	public	int				currentTargetPoint;
	WayPoint[]		waypoints;
	public	enum States {
		FollowTarget, CheckingRotation, ApproachingMainCharacter, End
	}

	/// <summary>
	/// A line through origin on the x-z plane; a is its z-per-x slope, used by CreateTargetPoint.
	/// </summary>
	public struct slope {
		public float	a;
		public Vector3	origin;
	}

	public	PositionManager.PlayerID  	ID;

	SpeedStats speedStats;
	
	public  float				[]PlayerAIStats;
	public	float				Agresivity, CurveAccuracy, CheckCurveAccuracy, TurboAccuracy, MaxSpeedAccuracy, ShoveAccuracy;

	/// <summary>
	/// Clamps the inspector values to 0..1 and copies them into PlayerAIStats, which every later
	/// decision reads.
	/// </summary>
	void InitAIStats() {
		Agresivity 		= Mathf.Clamp01( Agresivity );
		CurveAccuracy 	= Mathf.Clamp01( CurveAccuracy );
		CheckCurveAccuracy = Mathf.Clamp01( CheckCurveAccuracy );
		TurboAccuracy 	= Mathf.Clamp01( TurboAccuracy );
		MaxSpeedAccuracy = Mathf.Clamp01( MaxSpeedAccuracy );
		ShoveAccuracy 	= Mathf.Clamp01( ShoveAccuracy );
		PlayerAIStats 	= new float[ AIStats.Total ];
		PlayerAIStats[ AIStats.ShoveAccuracy ] 	= ShoveAccuracy;

		PlayerAIStats[ AIStats.Agresivity ] 		= Agresivity;
		PlayerAIStats[ AIStats.CurveAccuracy ] 		= CurveAccuracy;
		PlayerAIStats[ AIStats.CheckCurveAccuracy ] 	= CheckCurveAccuracy;
		PlayerAIStats[ AIStats.TurboAccuracy ] 		= TurboAccuracy;
		PlayerAIStats[ AIStats.MaxSpeedAccuracy ] 	= MaxSpeedAccuracy;
	}

	GameObject	tempGo;
	Transform	tempTrans;

	// Use this for initialization
	void Start () {
		InitPath();
		InitAIStats();
		
		// Scratch transform for LookAt, so headings can be measured without turning the car.
		tempGo = new GameObject();
		tempGo.name = "rotationControllerID" + ID;
		tempTrans = tempGo.transform;
		tempTrans.position = transform.position;
		esm = ( EnemyStateMaster ) GetComponent( typeof ( EnemyStateMaster ));
		speedStats = ( SpeedStats ) GetComponent( typeof ( SpeedStats ));
		// Kept so CheckSpeed rescales from the base value each step rather than from its own
		// result.
		initialMaxSpeed = speedStats.maxSpeed;
	}

	/// <summary>
	/// Overwrites all six stats with vals, unclamped, discarding any earlier MultiplyValues
	/// scaling; vals needs at least six entries.
	/// </summary>
	public void SetValues( float[] vals ) {
		for( int i = 0; i < AIStats.Total; i ++ ) {
			PlayerAIStats[ i ] = vals[ i ];
		}
	}
	/// <summary>
	/// Example: 0.8 times 1.5 gives 1.2, which is stored as 1; repeated calls compound.
	/// </summary>
	public void MultiplyValues( float val ) {
		for( int i = 0; i < AIStats.Total; i ++ ) {
			PlayerAIStats[ i ] *= val;
			PlayerAIStats[ i ] = Mathf.Clamp01( PlayerAIStats[ i ]);
		}
	}

	float m;
	/// <summary>
	/// m is the x-z slope and a is its perpendicular. Example: (0,0) to (1,2) gives m 2 and a -0.5.
	/// Any m under 0.2, negative values included, gives a 0.
	/// </summary>
	void FindSlope( Vector3 v1, Vector3 v2, ref float a ) {
		float x1, x2, y1 = 0.0f, y2;
		x1 = v1.x;
		y1 = v1.z;
		x2 = v2.x;
		y2 = v2.z;
		
		m = ( y2 - y1 ) / ( x2 - x1 );
		if ( m < 0.2f ) {
			a = 0;
		} else {
			a = ( -1.0f / m );
		}
	}

	public float randomRange;
	/// <summary>
	/// x is uniform within plus or minus randomRange and z is a times x, both shifted by origin, so
	/// the point lies on the slope's line at height 0.
	/// </summary>
	Vector3 CreateTargetPoint( slope s ) {
		Vector3 v;
		v.x = UnityEngine.Random.Range( -randomRange, randomRange );
		v.z = s.a * v.x;
		v.y = 0;

		v.x += s.origin.x;
		v.z += s.origin.z;
		v.y = 0;
		return v;
	}

	
	public float TimeForRotation;
	float tick;
	
	public 	float 		TimeForCurveCheck;
	public 	States 		state;

	Curve curve;
	float curveLength;
	float curveCurrentDistance;

	Vector3 curveTarget;

	public	GameObject	PathToFollow;
	Vector3 		forward, up, right;
	Vector3			attackPoint;
	Plane			plane;
	WayPointGenerator waypointGenerator;
	public 	float		horizontalAxis, verticalAxis, actionAxis, turboAxis;
	Vector3 		temp;
	bool check;

	float rnd;

	public bool 	endgingFirst;
	public Vector3 	vectorRight;
	public float 	currentRot, rightRot, currentRotVelocity, timeForNextPursuit;

	public float	maxRotation;
	bool 			checkNext;
	Transform		t;


	Quaternion		qInit;
	Vector3 		projection;
	public float	distanceProjection;
	Quaternion		qtemp;
	float 			tempDist;
	EnemyStateMaster	esm;
	Vector3 pursuitStartPoint;

	public bool 	endingRace;
	public float 	smoothTime, timeForNextShove;
	float			shoveTime;
	public float 	distProj;
	float		rotVel;
	public Vector3 posFromEnemy;
	public float TimeForPursuit;
	float pursuitTime;

	// Update is called once per frame
	public void Update () {
		tick += Time.deltaTime;
		pursuitTime += Time.deltaTime;
		shoveTime 	+= Time.deltaTime;
		switch( state ) {
			case States.FollowTarget:
				// Every TimeForCurveCheck seconds, one roll starts a timed turn toward the current
				// target, with probability CheckCurveAccuracy; tick resets either way.
				if ( tick > TimeForCurveCheck ) {
					rnd = UnityEngine.Random.Range( 0, 1.0f );
					if ( rnd < PlayerAIStats[ AIStats.CheckCurveAccuracy ]) {
						state  = States.CheckingRotation;
						qInit = transform.rotation;
					}
					tick = 0;
				}
				break;
			case States.CheckingRotation:
				if ( esm.currentState.Name != BaseState.STUNNED &&
					 esm.currentState.Name != BaseState.KNOCKED_R &&
					 esm.currentState.Name != BaseState.STUNNED &&
					 esm.currentState.Name != BaseState.KNOCKED_L &&
					 esm.currentState.Name != BaseState.KNOCKED_L &&
					 esm.currentState.Name != BaseState.STUNNED ) {
					Rotate( targetsPoints[ currentTargetPoint ]);
				}
				if ( tick > TimeForCurveCheck ) {
					state 	= States.FollowTarget;
					tick 	= 0;
				}
				break;
			case States.ApproachingMainCharacter:
				distProj = Vector3.Distance( transform.position, projection );
				Rotate( projection );
				
				// Pursuit lasts at most TimeForPursuit times Agresivity, so more aggressive cars
				// chase longer. It also ends within 2 units of the point.
				if ( pursuitTime > ( TimeForPursuit * PlayerAIStats[ AIStats.Agresivity ]) || 
					 distProj < 2.0f ) {
						state 	= States.FollowTarget;
				}

				tempTrans.position 	= transform.position;
				tempTrans.rotation 	= transform.rotation;
				tempTrans.LookAt( projection );
				// Vector3.AngleBetween gives radians, so maxRotation is in radians here; t is the
				// waypoint last set by CheckTargetPoint.
				float ang = Vector3.AngleBetween( tempTrans.forward, t.forward );
				if ( ang > maxRotation ) {
					state 	= States.FollowTarget;
				}
				break;
			case States.End:
				verticalAxis = -1;
				// On the first End frame with endgingFirst set, stores the yaw and a goal 130
				// degrees further round. It then eases toward that goal with throttle at -1, and
				// once within 1 degree it deactivates the current state.
				if ( endgingFirst ) {
					endgingFirst 	= false;
					currentRot 		= transform.eulerAngles.y;
					rightRot 		= currentRot + 130;
					vectorRight 	= transform.right;
				}
				currentRot 				= Mathf.SmoothDampAngle( currentRot, rightRot, ref currentRotVelocity, 0.25f );
				transform.localEulerAngles = new Vector3( 0, currentRot, 0 );
 				if ( Mathf.Abs( rightRot - currentRot ) < 1.0f ) {
					esm.currentState.Deactivate();
				}
				break;
		}
	}

	void FixedUpdate() {
		if ( state == States.End ) {
			return;
		}
		if ( esm.currentState.Name == BaseState.STUNNED ||
			esm.currentState.Name == BaseState.KNOCKED_R ||
			esm.currentState.Name == BaseState.KNOCKED_L ||
			esm.currentState.Name == BaseState.KNOCKED_L ) {
			return;
		}
		Vector3 euler = transform.rotation.eulerAngles;
		// Feeds steering input toward qtemp, the heading last chosen by Rotate, with a dead band
		// of plus or minus 2 degrees. Headings are compared the short way round the 0/360 wrap.
		if ( Mathf.DeltaAngle( qtemp.eulerAngles.y, euler.y ) > 2.0f ) {
			// Steering ramps by 1.5 per second outside the dead band, so 0.2 s adds 0.3, and snaps
			// to 0 inside it.
			horizontalAxis += Time.fixedDeltaTime * 1.5f;
		} else {
			Vector3 eulerr = transform.rotation.eulerAngles;
			if ( Mathf.DeltaAngle( qtemp.eulerAngles.y, eulerr.y ) < -2.0f ) {
				horizontalAxis -= Time.fixedDeltaTime * 1.5f;
			} else {
				horizontalAxis = 0;
			}
		}
		CheckSpeed();
		CheckTargetPoint();


	}
	/// <summary>
	/// Moves past every waypoint whose plane the car has crossed, several per call if needed, up to
	/// the last one; GetSide is true on the side the waypoint faces.
	/// </summary>
	void CheckTargetPoint() {
		checkNext = false;
		do {
			t = waypoints[ currentTargetPoint ].transform;
			plane.SetNormalAndPosition( t.forward, t.position );
			checkNext = plane.GetSide( transform.position ) && currentTargetPoint < waypoints.Length - 1;
			if ( checkNext ) {
				currentTargetPoint ++;
			}
		} while( checkNext );

		// End starts once the index reaches the last entry of targetsPoints.
		if ( currentTargetPoint >= targetsPoints.Length-1 ) {
			Debug.Log( "P1" );
			state = States.End;
			return;
		}

		checkNext = false;
		// Then skips waypoints that need a turn over maxRotation, measured between the direction
		// to the waypoint and the waypoint's facing.
		do {
			t = waypoints[ currentTargetPoint ].transform;
			tempTrans.position 	= transform.position;
			tempTrans.rotation 	= transform.rotation;
			tempTrans.LookAt( t );
			float ang = Vector3.AngleBetween( tempTrans.forward, t.forward );
			checkNext = ang > maxRotation && currentTargetPoint < waypoints.Length - 1;
			if ( checkNext ) {
				currentTargetPoint ++;
			}
		} while( checkNext );
	}

	/// <summary>
	/// Keeps only the yaw; qtemp is also FixedUpdate's steering goal. The blend is tick over
	/// TimeForCurveCheck, times CurveAccuracy: halfway through with 0.8 gives 0.4 of the remaining
	/// turn per frame.
	/// </summary>
	void Rotate( Vector3 target ) {
		tempTrans.position = transform.position;
		tempTrans.LookAt( target );

		qtemp = Quaternion.Euler( 0, tempTrans.eulerAngles.y, 0 );
		transform.rotation = Quaternion.Lerp( transform.rotation, qtemp, ( tick / TimeForCurveCheck ) * PlayerAIStats[ AIStats.CurveAccuracy ]);
	}
 
	/// <summary>
	/// A shove forces full throttle and skips the rest. Otherwise throttle and top speed both
	/// follow MaxSpeedAccuracy, so a base of 30 at 0.6 gives 18. The clamp matters only when
	/// SetValues gave values outside 0..1.
	/// </summary>
	void CheckSpeed() {
		if ( esm.currentState.Name == BaseState.SHOVE ) {
			verticalAxis = 1;
			return;
		}
		verticalAxis = PlayerAIStats[ AIStats.MaxSpeedAccuracy ];
		speedStats.maxSpeed = initialMaxSpeed * ( PlayerAIStats[ AIStats.MaxSpeedAccuracy ] );
		CheckForTurbo();
		
		if ( verticalAxis > 1.0f ) {
			verticalAxis = 1.0f;
		}
		if ( verticalAxis < -1.0f ) {
			verticalAxis = -1.0f;
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawSphere( projection, 0.5f );
	}

	Vector3 cubeSize;
	float radius;

	/// <summary>
	/// Returns true at most once per timeForNextShove seconds, never while stunned, knocked or
	/// already shoving, and then with probability ShoveAccuracy. On success it steers toward the
	/// main character by the sign of that character's local x.
	/// </summary>
	public bool MustShoveAnotherEnemy() {
		if ( shoveTime < timeForNextShove ) {
			return false;
		}
		if ( esm.currentState.Name == BaseState.STUNNED || 
			esm.currentState.Name == BaseState.SHOVE || 
			esm.currentState.Name == BaseState.KNOCKED_L || 
			esm.currentState.Name == BaseState.KNOCKED_L || 
			esm.currentState.Name == BaseState.KNOCKED_R || 
			esm.currentState.Name == BaseState.STUNNED ||
			esm.currentState.Name == BaseState.STUNNED ) {
			return false;
		}
		rnd = UnityEngine.Random.Range( 0, 1.0f );

		if (  rnd < PlayerAIStats[ AIStats.ShoveAccuracy ]) {
			Vector3 v = PositionManager.instance.MainCharacter.go.transform.position;
			posFromEnemy = transform.InverseTransformPoint( v );
			if ( posFromEnemy.x > 0 ) {
				horizontalAxis = 1;
			} else {
				horizontalAxis = -1;
			}
			shoveTime = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// After timeForNextPursuit seconds, rolls against Agresivity to chase a point
	/// distanceProjection units ahead of the main character. If that point lies behind this car,
	/// the chase drops at once, but the cooldown has already restarted.
	/// </summary>
	public void CheckForMainCharacter() {
		if ( pursuitTime < timeForNextPursuit ) {
			return;
		}
		rnd = UnityEngine.Random.Range( 0, 1.0f );
		if ( rnd < PlayerAIStats[ AIStats.Agresivity ] ) {
			state = States.ApproachingMainCharacter;
			pursuitTime 	= 0;
			pursuitStartPoint = transform.position;
			qInit 			= transform.rotation;
			projection 		= PositionManager.instance.MainCharacter.go.transform.position + PositionManager.instance.MainCharacter.go.transform.forward * distanceProjection;
			temp 		= transform.InverseTransformPoint( projection );
			if ( temp.z < 0 ) {
				state 		= States.FollowTarget;
			}
		}
	}

	/// <summary>
	/// Gap in waypoint indices, main character minus this car. Example: 40 minus 35 is 5, which is
	/// over a distanceForTurbo of 3, so turbo is on. A separate roll each physics step also enables
	/// it, with probability TurboAccuracy.
	/// </summary>
	void CheckForTurbo() {
		tempDist = PositionManager.instance.MainCharacter.currentPoint - currentTargetPoint;
		if ( tempDist > distanceForTurbo && tempDist > 0 ) {
			turboAxis = 1;
		} else {
			turboAxis = 0;
		}
		rnd = UnityEngine.Random.Range( 0, 1.0f );
		
		if ( rnd < PlayerAIStats[ AIStats.TurboAccuracy ] ) {
			turboAxis = 1;
		}
	}
}
