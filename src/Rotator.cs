/*
 * Spins this object continuously at rot degrees per second about each axis, independent of frame
 * rate.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public Vector3 rot;
	Transform thisTransform;
	void Start() {
		thisTransform = gameObject.transform;
	}
	void Update() {
		thisTransform.Rotate( rot.x * Time.deltaTime, rot.y * Time.deltaTime, rot.z * Time.deltaTime );
	}
}
