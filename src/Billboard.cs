using UnityEngine;

public class Billboard : MonoBehaviour {

	private static GameObject s_Camera;

	private Transform thisTransform;
	private float rotOffset = 25;

	// Use this for initialization
	void Start () {
		thisTransform = transform;

		if ( s_Camera == null ) {
			s_Camera = Camera.main.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.LookAt( s_Camera.transform.position );
		// After facing the camera, the sprite is pitched 25 degrees about its own X axis.
		thisTransform.Rotate(rotOffset,0,0);
	}
}
