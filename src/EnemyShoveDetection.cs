using UnityEngine;

public class EnemyShoveDetection : MonoBehaviour {
	
	public EnemyStateMaster esm;
	public float minDistance;
	public PathFollower2 follow;
	

	// Use this for initialization
	void Start () {
		Physics.IgnoreCollision(esm.collider, this.collider);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerStay(Collider other)
	{
		// Skips while the enemy is already shoving, shoved, falling, down or finished, so a new
		// shove cannot cut into those states.
		if( esm.currentState.Name == EnemyState.StateName.END ||
			esm.currentState.Name == EnemyState.StateName.FALLEN ||
			esm.currentState.Name == EnemyState.StateName.FALLING ||
			esm.currentState.Name == EnemyState.StateName.SHOVED ||
			esm.currentState.Name == EnemyState.StateName.GROUNDED ||
			esm.currentState.Name == EnemyState.StateName.SHOVE)
			return;
			
		PlayerStateMaster psm = other.gameObject.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
		
		if(psm)
		{
			float dist = Vector3.Distance(transform.position, other.transform.position);
			if(dist < minDistance)
			{
				// Only shoves when the path follower allows it and the player is not already
				// falling or fallen.
				if(follow.MustShoveAnotherEnemy() && psm.currentState.Name != PlayerState.StateName.FALLING && psm.currentState.Name != PlayerState.StateName.FALLEN)
					esm.currentState.SwapState(EnemyState.StateName.SHOVE);
			}
		}
	}
}
