/*
 * Holds a reference to a curve; its Update does nothing.
 */
using UnityEngine;

public class RotationHelper : MonoBehaviour {
	public Curve playerRail;
	void Update () {
	}
}
