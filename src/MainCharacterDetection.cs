/*
 * Lets an opponent's path follower notice the player. The trigger ignores every collider off the
 * main-character layer and calls CheckForMainCharacter whenever a main-character body enters.
 */
using UnityEngine;

public class MainCharacterDetection : MonoBehaviour {
	
	public PathFollower2 player;

	// Use this for initialization
	void Start () {
		
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider col in cs)
		{
			if(col.gameObject.layer != (int)Constants.Layers.MainCharacter && col != collider)
			{
				UnityEngine.Physics.IgnoreCollision(col, this.collider);
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == (int)Constants.Layers.MainCharacter)
		{
			player.CheckForMainCharacter();
		}
	}
}
