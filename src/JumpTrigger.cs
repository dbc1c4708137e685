/*
 * Launches riders as they leave the trigger. At start it ignores colliders outside the player and
 * enemy layers. Any leaving body with a PlayerStateMaster gets this trigger's jumpForce and is
 * switched to JUMP.
 */
using UnityEngine;

public class JumpTrigger : MonoBehaviour {
	
	public float jumpForce;
	
	// Use this for initialization
	void Start () {
		
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider c in cs)
		{
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c.gameObject.layer != (int)Constants.Layers.Enemy && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
			}
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		PlayerStateMaster psm = other.gameObject.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
		
		if(psm != null)
		{
			psm.jumpForce = jumpForce;
			psm.currentState.SwapState(BaseState.JUMP);
		}
	}
}
