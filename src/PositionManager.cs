/*
 * Ranks every car by track progress. Update lazily caches the waypoints of the object tagged Rail
 * and, once, finds the enemies and the main character. It sorts players so the main character,
 * whose ID counts as 0, comes first and enemies follow by enum ID, the order AIManager relies on
 * when it indexes players by ID. Each frame UpdatePositions advances each car's waypoint index and
 * sorts copies into positions. Other scripts reach this through the static instance set in Start.
 */
using UnityEngine;

public class PositionManager : MonoBehaviour
{
	public	float				timeForCheckPositions = 0.5f, positionZOffset = 4.0f;
	public  WayPointGenerator   mainPath;
	WayPoint[] 			waypoints;
	float 	time;
	/// <summary>
	/// A value type: the copies in positions and MainCharacter do not share changes with players.
	/// </summary>
	public struct Player {
		public GameObject 	go;
		public PathFollower2	follow;
		public int 			currentPoint, currentPosition;
	}
	
	public enum PlayerID {
		MainCharacter, Player2, Player3, Player4
	}
	public Player[]	players, positions;
	public Player MainCharacter;
	public static PositionManager instance;
	public int debugMCCurrentPosition;
	public int debugMCCurrentPoint;

	Transform t;

	Plane plane;

	CharacterController[] cc;

	// Use this for initialization
	void Start () {
		instance = this;
	}
	
	// Update is called once per frame
	void Update () {
		// Time Attack mode skips ranking entirely.
		if ( GameInfo.currentGameMode == GameInfo.GameMode.TimeAttack ) {
			return;
		}
		// Returns early until an object tagged Rail exists; its waypoint array is then cached for
		// good.
		if ( waypoints == null ) {
			
			GameObject ob = GameObject.FindGameObjectWithTag( "Rail" );
			if ( ob == null ) {
				return;
			}
			waypoints = ob.GetComponent< WayPointGenerator >().waypoints;
		}

		if ( players == null ) {
			GetPlayers();
			SortPlayersByID();
			if ( players == null ) {
				return;
			}
			cc = new CharacterController[ players.Length ];
			for( int i = 0; i < players.Length; i ++ ) {
				cc[ i ] = ( CharacterController ) players[ i ].go.gameObject.GetComponent( typeof( CharacterController ));
			}
		}
		// MainCharacter is copied before UpdatePositions runs, so its fields hold the previous
		// frame's values.
		MainCharacter = players[ 0 ];
		time += Time.deltaTime;
		UpdatePositions();
		debugMCCurrentPoint 	= MainCharacter.currentPoint;
		debugMCCurrentPosition 	= MainCharacter.currentPosition;
	}

	/// <summary>
	/// Returns the enemy nearest the main character, ignoring any that are more than
	/// positionZOffset units behind it along its local z; returns null when none qualifies.
	/// </summary>
	public GameObject FindEnemyClosestToMC() {
		float minDistance = 9999999.0f;
		float tempDistance = 0;
		Vector3 tempPos;

		GameObject closest = null;
		int d = players.Length;
		for( int i = 0; i < d; i ++ ) {
			if ( players[ i ].follow == null ) {
				continue;
			}
			tempDistance 	= Vector3.Distance( MainCharacter.go.transform.position, players[ i ].go.transform.position );
			tempPos			= MainCharacter.go.transform.InverseTransformPoint( players[ i ].go.transform.position );

			if ( tempDistance < minDistance && tempPos.z > -positionZOffset ) {
				closest = players[ i ].go;
				minDistance = tempDistance;
			}
		}

		return closest;
	}



	/// <summary>
	/// One slot per enemy found: enemies fill from 0 and the main character takes the last slot.
	/// </summary>
	void GetPlayers() {
		GameObject[]    array   	= GameObject.FindGameObjectsWithTag( "Enemy" );
		int 			l 			= array.Length;

		players = new Player[ l + 1 ];
		for( int i = 0; i < l; i ++ ) {
			players[ i ].go 	 		= array[ i ] ;
			players[ i ].follow 	 		= ( PathFollower2 ) array[ i ].GetComponent( typeof ( PathFollower2 ));
			players[ i ].currentPosition 	= 0;
			players[ i ].currentPoint 	 	= 0;
		}
		players[ l ].go 		= GameObject.FindGameObjectWithTag("MainCharacter");
		players[ l ].follow 	= null;
		players[ l ].currentPosition = 0;
		players[ l ].currentPoint 	 = 0;
		MainCharacter = players[ l ];

		int s = players.Length;
		positions = new Player[ s ];
		for( int i = 0; i < s; i ++ ) {
			positions[ i ] = players[ i ];
		}
	}

	/// <summary>
	/// Advances pos by at most one waypoint per call, once c is on the side the waypoint faces, and
	/// never past the last index.
	/// </summary>
	void CheckPointID( GameObject c, ref int pos ) {
		t = waypoints[ pos ].transform;
		plane.SetNormalAndPosition( t.forward, t.position );
		if ( plane.GetSide( c.transform.position ) && pos < waypoints.Length - 1 ) {
			pos ++;
		}
	}

	/// <summary>
	/// Draws one speed label per car, 20 pixels apart, reading cc in players order.
	/// </summary>
	public void _OnGUI() {
		GUI.color = Color.red;
		float y = 0;
		for( int i = 0; i < positions.Length; i ++ ) {
			Rect rect = new Rect( 250, y, 300, 20 );
			GUI.Label( rect, " velocity : " + cc[ i ].velocity.magnitude );
			y += 20;
		}
	}

	public void UpdatePositions() {
		int i;
		int d = players.Length;
		for( i = 0; i < d; i ++ ) {
			CheckPointID( players[ i ].go, ref players[ i ].currentPoint );
		}
		for( i = 0; i < d; i ++ ) {
			positions[ i ] = players[ i ];
		}
		SortPositions();

		// Rank 0 is the leader. The ranks land only on the copies in positions, so the main
		// character's rank, found by its null follow, is written back to players[0].
		for( i = 0; i < d; i ++ ) {
			positions[ i ].currentPosition = i;
		}
		for( i = 0; i < d; i ++ ) {
			if ( positions[ i ].follow == null ) {
				players[ 0 ].currentPosition = positions[ i ].currentPosition ;
			}
		}
	}

	/// <summary>
	/// Ascending bubble sort on follow ID, with no follow counting as 0. Equal keys keep their
	/// order, and each pass stops at the last swap.
	/// </summary>
	private void SortPlayersByID() {
		int valI, valJ;
		long n = players.Length-1;
		do {
			long newn = 0 ;
			for( long i=0; i < n; i++) {
				valI = players[ i ].follow == null ? 0 : ( int ) players[ i ].follow.ID;
				valJ = players[ i + 1 ].follow == null ? 0 : ( int ) players[ i + 1 ].follow.ID;
				if ( valI > valJ ) {
					Player tempObject	= players[ i ];
					players[ i ] 		= players[ i + 1 ];
					players[ i + 1 ]	= tempObject;
					newn = i;
				}
			}
			n = newn;
		} while( n > 0 );
	}


	/// <summary>
	/// Each pass stops at the last swap index, since the tail past it is settled.
	/// </summary>
	private void SortPositions() {
		int valI, valJ;
		long n = positions.Length-1;
		do {
			long newn = 0 ;
			for( long i=0; i < n; i++) {
				valI = positions[ i ].currentPoint;
				valJ = positions[ i + 1 ].currentPoint;
				// Sorted descending by waypoint. currentPoint is the next waypoint still ahead, so
				// ties go to the car nearer to it.
				if ( valI < valJ ) {
					Player tempObject		= positions[ i ];
					positions[ i ] 	= positions[ i + 1 ];
					positions[ i + 1 ]	= tempObject;
					newn = i;
				} else if ( valI == valJ ) {
					float Mdistance = Vector3.Distance( positions[ i ].go.transform.position, waypoints[ valI ].transform.position );
					float Pdistance = Vector3.Distance( positions[ i + 1 ].go.transform.position, waypoints[ valJ ].transform.position );
					if ( Mdistance > Pdistance ) {
						Player tempObject		= positions[ i ];
						positions[ i ] 	= positions[ i + 1 ];
						positions[ i + 1 ]	= tempObject;
						newn = i;
					}
				}
			}
			n = newn;
		} while( n > 0 );
	}
}
