/*
 * Token pickup. A main-character body with SpeedStats gains a character-dependent turbo boost,
 * clamped to its maximum, plus token score, and feedback spawns two units ahead. Any entering
 * collider then destroys the token. The sound plays only before the race has ended.
 */
using UnityEngine;

public class TokenTrigger : MonoBehaviour {

	SpeedStats ss;
	
	public GameObject feedback;
	
	public void OnTriggerEnter(Collider c)
	{
		if(c.gameObject.layer == (int)Constants.Layers.MainCharacter)
		{
			ss = (SpeedStats)c.gameObject.GetComponent(typeof(SpeedStats));
			
			if(ss)
			{
				if(GameInfo.currentMainCharacter == GameInfo.MainCharacterType.MainCharacter01)
				{
					ss.turboGauge += GameInfo.TurboIncreaseForTokenMC01;
				}
				else
				{
					ss.turboGauge += GameInfo.TurboIncreaseForTokenMC02;
				}
				
					
				ss.turboGauge = Mathf.Clamp(ss.turboGauge,0,ss.turboMaxGauge);
				
				
				Score.instance.Token();
			}
		
			GameObject go = (GameObject)Object.Instantiate(feedback);
			go.transform.position = this.transform.position + c.gameObject.transform.forward * 2;
		}
		
		if(!FinishLineTrigger.instance.raceEnded)
		{
			SoundEngine.Play(SoundEngine.SoundID.SFX_TOKEN);
		}
		
		Object.Destroy(gameObject);
	}
	
}
