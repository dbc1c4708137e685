/*
 * Rewards passing a flag on the correct side. Only main-character colliders reach the trigger.
 * Each entry spawns feedback two units ahead of the player, shows the checkpoint sign and adds
 * flag score. In time attack it also adds bonus seconds.
 */
using UnityEngine;

public class GoodSideTrigger : MonoBehaviour {
	
	public GameObject feedback;
	
	Hud hud;
	void Start()
	{
		Object[] cs = GameObject.FindObjectsOfType(typeof(Collider));
		
		foreach(Collider c in cs)
		{
			if(c.gameObject.layer != (int)Constants.Layers.MainCharacter && c != collider)
			{
				UnityEngine.Physics.IgnoreCollision(c, this.collider);
			}
		}
		
		hud = GameObject.Find("HUD").GetComponent<Hud>();
	}
	
	void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == (int)Constants.Layers.MainCharacter)
		{
			
			GameObject go = (GameObject)Object.Instantiate(feedback);
			go.transform.position = c.transform.position + c.transform.forward * 2;
			CheckpointMaster.instance.ShowSign();
			
			Score.instance.GoodSide();
			if(GameInfo.currentGameMode == GameInfo.GameMode.TimeAttack)
				TimeCount.instance.AddTime();
		}
	}
}
