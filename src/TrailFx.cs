/*
 * Hides this object's renderer while jumping or inactive and widens the trail with steering. The
 * start width lerps from the Start-time width to maxSpread by absolute horizontal input; for
 * example, input 0.5 gives the midpoint.
 */
using UnityEngine;

public class TrailFx : MonoBehaviour {
	public PlayerStateMaster psm;
	
	private TrailRenderer trail;
	private float normalSpread;
	public float maxSpread = 0.5f;
	float hx;
	
	void Start() {
		trail = (TrailRenderer)GetComponent(typeof(TrailRenderer));
		normalSpread = trail.startWidth;
	}
	
	void Update() {
		hx = psm.currentState.horizontalAxis;
		if(psm.currentState.Name == BaseState.JUMP || psm.currentState.Name == BaseState.INACTIVE) {
			gameObject.renderer.enabled = false;
		} else {
			gameObject.renderer.enabled = true;
		}
		if(hx != 0) {
			trail.startWidth = Mathf.Lerp(normalSpread, maxSpread, Mathf.Abs(hx));
		} else {
			trail.startWidth = normalSpread;
		}
	}
}
