/*
 * Shows a pair of alternating balance arrows over their backgrounds while the player's current
 * state is STUNNED, and hides all four otherwise. Both update loops look up the PlayerStateMaster
 * by object name until one is found, and both count down the shared timer while stunned. Update
 * flips the arrows each time the timer drops below zero.
 */
using UnityEngine;

public class BalanceArrows : MonoBehaviour {
	public enum BalanceState {None, Left, Right};
	public GuiTexture rightArrow;
	public GuiTexture leftArrow;
	public GuiTexture rightArrowBack;
	public GuiTexture leftArrowBack;

	public PlayerStateMaster psm;
	Stunned stunned;
	
	float timer;
	bool once;

	// Use this for initialization
	void Start () {
		timer = 0.5f;
		once = false;
	
	}
	
	void FixedUpdate () {
		if(!psm)
		{
			GameObject player = GameObject.Find ("Player_V3");
			if(!player)
			{
				return;
			}
			psm = player.GetComponent<PlayerStateMaster>();
			
			if(!psm)
			{
				return;
			}
		}
		
			if(psm.currentState.Name == BaseState.STUNNED)
			{
				timer -= Time.deltaTime;
			}
	}
	
	void Update()
	{
		if(!psm)
		{
			GameObject player = GameObject.Find ("Player_V3");
			if(!player)
			{
				return;
			}
			psm = player.GetComponent<PlayerStateMaster>();
			
			if(!psm)
			{
				return;
			}
		}
		
		if(psm.currentState.Name == BaseState.STUNNED)
		{
			rightArrowBack.visible = true;
			leftArrowBack.visible = true;
			// once makes the first stunned frame start with the right arrow lit. It is cleared on
			// leaving STUNNED, so the next stun starts the same way.
			if(!once)
			{
				rightArrow.visible = true;
				leftArrow.visible = false;
				once = true;
			}
			
			stunned = (Stunned)psm.currentState;
			
			timer -= Time.deltaTime;
			
			// The arrows start opposite each other, so toggling both together keeps exactly one of
			// them lit.
			if(timer < 0)
			{
				timer = 0.5f;
				rightArrow.visible = !rightArrow.visible;
				leftArrow.visible = !leftArrow.visible;
			}
		}
		else
		{
			rightArrowBack.visible = false;
			leftArrowBack.visible = false;
			rightArrow.visible = false;
			leftArrow.visible = false;
			once = false;
		}
	}
}
