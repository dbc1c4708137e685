/*
 * Lets an opponent decide to shove the player. While a body with a PlayerStateMaster stays inside
 * this trigger closer than minDistance, the opponent may switch to SHOVE. It does so only if it is
 * not finished, knocked, stunned or already shoving, its path follower allows the shove, and the
 * player is not knocked.
 */
using UnityEngine;

public class EnemyShoveDetection : MonoBehaviour {
	
	public EnemyStateMaster esm;
	public float minDistance;
	public PathFollower2 follow;
	

	// Use this for initialization
	void Start () {
		// Keeps the opponent's own body from touching its detection trigger.
		Physics.IgnoreCollision(esm.collider, this.collider);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerStay(Collider other)
	{
		if( esm.currentState.Name == BaseState.RACEOVER ||
			esm.currentState.Name == BaseState.KNOCKED_R ||
			esm.currentState.Name == BaseState.KNOCKED_L ||
			esm.currentState.Name == BaseState.STUNNED ||
			esm.currentState.Name == BaseState.KNOCKED_R ||
			esm.currentState.Name == BaseState.SHOVE)
			return;
			
		PlayerStateMaster psm = other.gameObject.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
		
		if(psm)
		{
			float dist = Vector3.Distance(transform.position, other.transform.position);
			if(dist < minDistance)
			{
				if(follow.MustShoveAnotherEnemy() && psm.currentState.Name != BaseState.KNOCKED_L && psm.currentState.Name != BaseState.KNOCKED_R)
					esm.currentState.SwapState(BaseState.SHOVE);
			}
		}
	}
}
