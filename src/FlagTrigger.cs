/*
 * When a collider with a PlayerStateMaster enters, knocks that player left or right at random, and
 * counts a failure if it is the main character.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FlagTrigger : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		PlayerStateMaster p = (PlayerStateMaster) other.GetComponent(typeof(PlayerStateMaster));

		if (p)
		{
			// The integer range excludes the upper bound, so i is 0 or 1, giving equal odds of
			// either direction.
			int i = Random.RandomRange(0,2);

			if (i < 1)
			{
				p.currentState.SwapState(BaseState.KNOCKED_L);

			}

			else
			{
				p.currentState.SwapState(BaseState.KNOCKED_R);

			}

			// Other players are knocked over but only the main character adds to the fail count.
			if (other.gameObject.layer == (int)Constants.Layers.MainCharacter)
			{
				WrongSideTrigger.instance.AddFailCount();
			}
		}
	}
}
