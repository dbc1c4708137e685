/*
 * Shows a carving trail with a material chosen by track in Start. It is hidden in JUMP, RACEOVER
 * and START; otherwise the right-side trail appears when the horizontal axis is negative and the
 * left-side trail when it is positive. The trail is stretched in x by the axis size.
 */
using UnityEngine;

public class CarvingRenderer : MonoBehaviour {
	
	public Material[] trackMaterials;
	public PlayerStateMaster psm;
	
	
	Vector3 baseScale;
	
	public bool isRight;
	
	float hx;
	
	// Use this for initialization
	void Start () {
		gameObject.renderer.enabled = false;
		baseScale = gameObject.transform.localScale;
		
		// If currentTrack matches none of these cases, the renderer keeps its assigned material.
		if(GameInfo.currentTrack == GameInfo.Unlock.RaceFirstRound || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFirstRound)
		{
			gameObject.renderer.material = trackMaterials[0];
		}
		else if(GameInfo.currentTrack == GameInfo.Unlock.RaceSemi || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackSemi)
		{
			gameObject.renderer.material = trackMaterials[1];
		}
		else if(GameInfo.currentTrack == GameInfo.Unlock.RaceFinal || GameInfo.currentTrack == GameInfo.Unlock.TimeAttackFinal)
		{
			gameObject.renderer.material = trackMaterials[2];
		}

	}
	
	// Update is called once per frame
	void Update () {
		// Returning here leaves the scale from the last shown frame.
		if(psm.currentState.Name == BaseState.JUMP || psm.currentState.Name == BaseState.RACEOVER || psm.currentState.Name == BaseState.START)
		{
			gameObject.renderer.enabled = false;
			return;
		}
		
		hx = psm.currentState.morphHorizontalAxis;
		
		if(isRight)
		{
			if(hx < 0)
			{
				gameObject.renderer.enabled = true;
			}
			else
			{
				gameObject.renderer.enabled = false;
			}
		}
		else
		{
			if(hx > 0)
			{
				gameObject.renderer.enabled = true;
			}
			else
			{
				gameObject.renderer.enabled = false;
			}
		}
		Vector3 scale = baseScale;
		// For example, an axis of -0.5 adds 1.5 to the base x scale. Starting from baseScale each
		// frame keeps the growth from building up.
		scale.x += Mathf.Abs(psm.currentState.morphHorizontalAxis * 3);
		gameObject.transform.localScale = scale;
	}
}
