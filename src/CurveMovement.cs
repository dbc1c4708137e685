/*
 * Moves this object along the Curve on go while A or D is held, by 0.1 units per frame, clamped
 * between 0 and lengthTotal, which Curve recomputes every frame.
 */
using UnityEngine;

public class CurveMovement : MonoBehaviour {

	public float length;
	public float distance;
	Curve curve;
	public GameObject go;
	int val;
	// Use this for initialization
	void Start () {
		curve = go.GetComponent("Curve") as Curve;
		length = curve.CalculateLength();
	}
	



	// Update is called once per frame
	void Update () {
		
		if (Input.GetKey(KeyCode.A)) {

			distance -= 0.1f;

			if (distance < 0 ) {
				distance = 0;
			}
			gameObject.transform.position = curve.GetPointAtDistance(distance, out val);

		} 
		
		if (Input.GetKey(KeyCode.D)) {

				distance += 0.1f;
				if (distance > curve.lengthTotal) {
					distance = curve.lengthTotal;
				}

				gameObject.transform.position = curve.GetPointAtDistance(distance, out val);	
		
		}
		
	}
}
