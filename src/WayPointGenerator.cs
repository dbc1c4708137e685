/*
 * Builds the track's waypoints from the Curve on this object when generate is ticked in the
 * editor, placing them under a separate container object and filling waypoints. In play mode,
 * Start removes the Curve and this object's children. The waypoints survive that because they sit
 * under the container, and PositionManager reads them through waypoints.
 */
using UnityEngine;
using System.Collections;

[ ExecuteInEditMode ]
public class WayPointGenerator : ItemGenerator {
	public bool generate;
	public float distanceBetweenPoints;
	public float radius;
	public float errorRadius;
	public float maxErrorValue;
	float _length;
	float currentDistance;
	Curve curve;
	public string containerName = "container";
	
	int _currentPointID;
	GameObject _currentPoint;
	GameObject container;
	public GameObject wayPointObject;
	public WayPoint[] waypoints;

	// Use this for initialization
	void Start () {
		if ( Application.isPlaying ) {
			curve = (Curve) GetComponent(typeof(Curve));
			Destroy(curve);
			foreach (Transform child in transform) {
				Destroy(child.gameObject);
			}
		}
	}

	public Curve GetCurve() {
		return curve;
	}

	float _x, _y;
	int _val;
	float _angle, _error;
	
	void CreateWayPoint( float distance ) {
		_val = 0;
		_currentPoint = (GameObject) Instantiate( wayPointObject );
		_currentPoint.transform.position = curve.GetPointAtDistance( distance, out _val );
		_val = 0;
		// Facing the point 0.5 units further along makes the waypoint's forward follow the curve,
		// and that forward is the plane normal used for the crossing checks.
		_currentPoint.transform.LookAt( curve.GetPointAtDistance( distance + 0.5f, out _val ));
		
		// Shifts the point by (_x, _y) in its own frame, sideways and up relative to that facing.
		_currentPoint.transform.position += _currentPoint.transform.rotation * new Vector3( _x, _y, 0 );

		addItem( _currentPoint, "WayPoint" );
	}

	// Update is called once per frame
	override public void Update () {
		if ( generate && Application.isEditor ) {
			generate = false;
			ItemGenerator._itemList = new ArrayList();
			ItemGenerator._itemID = 0;
			ItemGenerator.itemCount = 0;
			
			GameObject currentObj = GameObject.Find( containerName );
			if ( currentObj != null ) {
				DestroyImmediate( currentObj );
			}
			
			container = new GameObject();
			container.name = containerName;
			container.transform.position = new Vector3( 0, 0, 0 );
			currentDistance = 0 ;
			curve = (Curve) GetComponent(typeof(Curve));
			_length = curve.CalculateLength();
			// Spacing is distanceBetweenPoints plus a random extra of up to maxErrorValue, and it
			// must stay positive for the loop to end. Example: length 100, spacing 10 and no extra
			// give points at 0, 10 and on to 90, ten in all.
			while( currentDistance < _length ) {
				CreateWayPoint( currentDistance );
				currentDistance += distanceBetweenPoints + Random.Range( 0, maxErrorValue);
				itemCount++;
			}
			_currentPointID = -1;
			int max = ItemGenerator._itemList.Count;
			waypoints 	= new WayPoint[ max ];
			for( int i = 0; i < max; i ++ ) {
				waypoints[ i ] = ( WayPoint ) (( GameObject ) ItemGenerator._itemList[ i ]).GetComponent(typeof(WayPoint));
			}
		}
	}

	protected override void addItem(GameObject go, string name) {
		go.transform.parent = container.transform;
		go.name = name + ItemGenerator._itemID;
		ItemGenerator._itemList.Add(go);
		ItemGenerator._itemID++;
	}

	public void OnDrawGizmos() {
			
	}
}
