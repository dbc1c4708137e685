/*
 * Starts the countdown once, on the first entry by any collider while in time-attack mode. In
 * other modes it never starts it.
 */
using UnityEngine;

public class LevelTimeTrigger : MonoBehaviour {
	
	bool startCount;
	
	protected void OnTriggerEnter(Collider c)
	{
		if(startCount)
			return;
		
		if(GameInfo.currentGameMode == GameInfo.GameMode.TimeAttack)
		{
			TimeCount.instance.StartCount();
			startCount = true;
		}
	}
}
