/*
 * A finish line for opponents. At start it stops its collider from colliding with every collider
 * outside the main-character and enemy layers. When an enemy-layer body enters, that body's state
 * machine gets RaceOver and its path follower is set to End.
 */
using UnityEngine;

public class EnemyFinishLineTrigger : MonoBehaviour {
	
	void Start()
	{
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider c in cs)
		{
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c.gameObject.layer != (int)Constants.Layers.Enemy && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
			}
		}
	}
	
	void OnTriggerEnter(Collider c)
	{
		Debug.Log("final: "+ c.gameObject.layer);
		if(c.gameObject.layer == (int)Constants.Layers.Enemy)
		{
			EnemyStateMaster t = (EnemyStateMaster)c.gameObject.GetComponent(typeof(EnemyStateMaster));
			
			
			if(t != null)
				t.currentState.RaceOver();
			
			PathFollower2 p = (PathFollower2)c.gameObject.GetComponent(typeof(PathFollower2));
			if(p != null)
				p.state = PathFollower2.States.End;
		}
	}
}
