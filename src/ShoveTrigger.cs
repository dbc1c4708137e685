/*
 * A hand hitbox that delivers a shove. It acts only while its owner is in SHOVE. It picks the
 * touched rider as target unless that rider is in KNOCKED_R, and records the owner's state machine
 * as lastShovedBy. The stun itself is applied in the next FixedUpdate. A player-owned hand hits
 * only enemies. An enemy-owned hand hits the player or other enemies but not its own body.
 */
using UnityEngine;

public class ShoveTrigger : MonoBehaviour {
	
	
	public bool rightHand;
	public GameObject player;
	
	PlayerStateMaster playerSM;
	
	PlayerStateMaster enemySM;
	bool doAttack;
	
	void Start () {
		doAttack = false;	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The owner's state machine is fetched on first contact. Without one every contact is
		// ignored.
		if(playerSM == null)
		{
			playerSM = (PlayerStateMaster)player.GetComponent(typeof(PlayerStateMaster));
			if(playerSM == null)
				return;
		}
		
		if(!this.active)
			return;
		
		if(playerSM.currentState.Name != BaseState.SHOVE)
			return;
		
		if(player.layer == (int)Constants.Layers.MainCharacter)
		{
			EnemyStateMaster t = other.gameObject.GetComponent(typeof(EnemyStateMaster)) as EnemyStateMaster;
			if(t)
			{
				enemySM = t;
				
				if(t.currentState.Name != BaseState.KNOCKED_R)
				{
					doAttack = true;
					t.lastShovedBy = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
				}
			}
		}
		
		if(player.layer == (int)Constants.Layers.Enemy)
		{
			if(other.gameObject.layer == (int)Constants.Layers.MainCharacter)
			{
				PlayerStateMaster t2 = other.gameObject.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
				if(t2)
				{
					enemySM = t2;
					
					if(t2.currentState.Name != BaseState.KNOCKED_R)
					{
						doAttack = true;		
						t2.lastShovedBy = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
					}
				}
			}
			if(other.gameObject.layer == (int)Constants.Layers.Enemy)
			{
				// Compares instance IDs so an enemy's hand skips its own body.
				if(other.gameObject.GetInstanceID() == player.GetInstanceID())
					return;
				EnemyStateMaster t3 = other.gameObject.GetComponent(typeof(EnemyStateMaster)) as EnemyStateMaster;
				if(t3)
				{
					enemySM = t3;
					
					if(t3.currentState.Name != BaseState.KNOCKED_R)
					{
						doAttack = true;
						t3.lastShovedBy = player.GetComponent(typeof(PlayerStateMaster)) as PlayerStateMaster;
					}
				}
			}
		}
	}
	
	void Attack(PlayerStateMaster psm)
	{	
		// The hand side is written onto the target's current state before Stunned is called.
		psm.currentState.rightHand = rightHand;
		psm.currentState.Stunned();
	}
	
	void FixedUpdate()
	{
		if(doAttack)
		{
			// Cleared first so one contact yields one stun. Contacts within the same step
			// overwrite enemySM, so only the last target is stunned.
			doAttack = false;
			Attack(enemySM);
		}
	}
	
	void LateUpdate()
	{
		if(!this.active)
			return;
		// Copies the root's rotation every frame while the object is active.
		this.gameObject.transform.rotation = this.transform.root.transform.rotation;
	}
}
