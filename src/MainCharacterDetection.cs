using UnityEngine;

public class MainCharacterDetection : MonoBehaviour {
	
	public PathFollower2 player;

	// Use this for initialization
	void Start () {
		
		Collider c;
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider col in cs)
		{
			c = col;
			// Only layer-8 colliders can reach this trigger.
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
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
