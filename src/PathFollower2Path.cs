using UnityEngine;

public partial class PathFollower2 : MonoBehaviour
{
	/// <summary>
	/// Reads the rail's baked waypoints and builds one scattered target point per waypoint, so
	/// targetsPoints and waypoints share their indexes. The last waypoint has no next one, so its
	/// slope stays 0.
	/// </summary>
	void InitPath() {
		if ( PathToFollow == null ) {
			PathToFollow = GameObject.FindGameObjectWithTag( "Rail" );
		}
		waypointGenerator 	= ( WayPointGenerator ) PathToFollow.GetComponent( typeof( WayPointGenerator ));
		waypoints 			= waypointGenerator.waypoints;

		int max 		= waypoints.Length;
		slopesTarget 	= new slope[ max ];
		targetsPoints 	= new Vector3[ max ];
		for( int i = 0; i < max; i ++ ) {
			slopesTarget[ i ].origin = waypoints[ i ].transform.position;
			if ( i < max - 1 ) {
				FindSlope( waypoints[ i ].transform.position, waypoints[ i + 1 ].transform.position, ref slopesTarget[ i ].a );
			}
			targetsPoints[ i ] = CreateTargetPoint( slopesTarget[ i ]);
		}

		currentTargetPoint 	= 0;
		qtemp 				= Quaternion.Euler( 0, transform.eulerAngles.y, 0 );
	}
}
