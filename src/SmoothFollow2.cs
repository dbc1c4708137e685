/*
 * Moves this object toward a point height units up and distance units back in the target's local
 * space, then faces the target, eased or at once. Start stores the instance in a static field, so
 * the static HackUpdate works only after Start has run.
 */
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {
	#region VARIABLES
	public GameObject target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
	
	Transform targetTransform;
	Transform thisTransform;
	
	static SmoothFollow2 instance;
	#endregion
	
	public void SetCamera (Transform target) {
		Vector3 wantedPos = target.TransformPoint (0.0f, height, -distance);
		// The blend fraction is deltaTime times damping; at 0.02 seconds and 5, each call covers
		// 10% of the gap.
		thisTransform.position = Vector3.Lerp (
		thisTransform.position, wantedPos, (Time.deltaTime * damping));
		
		// Smoothly turn to look at target position.
		if (smoothRotation) {
			Quaternion wantedRot = Quaternion.LookRotation (target.position - thisTransform.position,
			target.up);
			thisTransform.rotation = Quaternion.Slerp (thisTransform.rotation, wantedRot,
			(Time.deltaTime * rotationDamping));
		} else {
			thisTransform.LookAt (target,target.up);
		}
	}
	
	public void Start() {
		
		instance = this;
		
		targetTransform = target.transform;
		thisTransform = transform;
	}
	
	public static void HackUpdate()
	{
		instance.SetCamera(instance.targetTransform);
	}
	
}
