/*
 * Hides this object's renderer while the player is jumping and shows it otherwise.
 */
using UnityEngine;

public class ShadowRenderer : MonoBehaviour {
	public PlayerStateMaster psm;
	
	void Update() {
		if(psm.currentState.Name == BaseState.JUMP) {
			gameObject.renderer.enabled = false;
		} else {
			gameObject.renderer.enabled = true;
		}
	}
}
