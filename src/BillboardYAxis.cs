/*
 * Turns the object each frame toward the camera's position at the object's own height, so it only
 * yaws. It then tilts the object by a fixed pitch (slope) plus a small random pitch and roll
 * chosen once in Start.
 */
using UnityEngine;

public class BillboardYAxis : MonoBehaviour {

	private static GameObject s_Camera;
	
	private Transform thisTransform;
	
	public float slope = -30;
	
	private float angle;
	private Vector3 fwdToCamera;
	private Quaternion qtemp;
	
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		
		if ( s_Camera == null ) {
			s_Camera = Camera.main.gameObject;
		}
		
		// With int arguments, Random.Range picks whole degrees from -5 to 4.
		qtemp = Quaternion.Euler( slope + Random.Range(-5,5),0,Random.Range(-5,5));
	}
	
	// Update is called once per frame
	void Update () {
		
		fwdToCamera = s_Camera.transform.position - thisTransform.position;
		fwdToCamera.z = 0;
		fwdToCamera.x = 0;
		
		thisTransform.LookAt( s_Camera.transform.position - fwdToCamera );
		thisTransform.rotation = qtemp * thisTransform.rotation;
	}
}
