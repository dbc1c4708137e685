/*
 * In each LateUpdate, jitters the object's world position by up to range on each axis, added to
 * the current position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	public float range = 0.01f;
	Transform thisTransform;
	Vector3 temp;
	Vector3 shake;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	void LateUpdate () {
		shake = thisTransform.position;
		shake.x += Random.RandomRange(-range,range);
		shake.y += Random.RandomRange(-range,range);
		shake.z += Random.RandomRange(-range,range);
		thisTransform.position = shake;
		
	}
}
