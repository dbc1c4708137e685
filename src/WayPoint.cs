/*
 * Marks a waypoint in the scene view with a small red sphere.
 */
using UnityEngine;

public class WayPoint : MonoBehaviour {
	public void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawSphere( transform.position, 0.25f );
	}
}
