/*
 * Each frame, picks the first action in the avatar's list whose caps, speed and direction fit the
 * character, then plays its clip or, for interpolated actions, hands it to Morph. Speed and
 * direction come from the CharacterController velocity, with direction taken relative to the
 * character's facing. List order sets priority, since matching stops at the first hit.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(CharacterController))]
public class ActionMatcher : MonoBehaviour {

	[HideInInspector]public Action _currentAction;

	public Caps matchCaps;
	[HideInInspector]public IAvatar avatar;
	public Animation avatarAnimation;
	public Vector3 inputDirection = Vector3.zero;
	CharacterController _chrCtrl;
	private float _speed;
	private float _relDirection;

	public string currentAnimName;

	string prevAction = string.Empty;

	Morph morph;

	public bool debug = false;

	public void Awake() {
		avatar = gameObject.GetComponent(typeof(IAvatar)) as IAvatar;
		_chrCtrl = gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
		morph = gameObject.GetComponent(typeof(Morph)) as Morph;
		matchCaps = new Caps();
		currentAnimName = string.Empty;
	}

	void DoAnimation() {

		avatarAnimation.wrapMode = _currentAction.wrapMode;
		// Throws if the clip is missing. That happens outside the try and is logged by the
		// catch in Update.
		avatarAnimation[_currentAction.animName].speed = _currentAction.playSpeed;
		try {
		avatarAnimation.Play(_currentAction.animName); 
		} catch (Exception e) {
			Debug.Log(string.Format("Err: {0} Anim: {1}",e.Message, _currentAction.animName));
		}
		// Speed is set again after Play, so a reversed action runs backwards at playSpeed.
		if (_currentAction.playInReverse) {
			avatarAnimation[_currentAction.animName].speed = _currentAction.playSpeed*-1;
		}

		currentAnimName = _currentAction.animName;
	}

	void DoInterpolation () {
		morph.DoMorph(_currentAction);
		Debug.Log("Morph! _currentAction: " + _currentAction.name);
	}

	public  void  Update () {
	
		_speed = _chrCtrl.velocity.magnitude;
		
		//Calculate directions angle
		float dir = Mathf.Atan2(_chrCtrl.velocity.x, _chrCtrl.velocity.z) * Mathf.Rad2Deg;
		dir = clampAngle(dir, -180,180);
		
		if (_chrCtrl.velocity.magnitude == 0) {
			_relDirection = 0;
		} else {
			//Get Angle relative to own direction
			_relDirection = dir - _chrCtrl.transform.eulerAngles.y;
			_relDirection = clampAngle(_relDirection, -180,180);
		}

		try {
			int actionCount = avatar.GetActionCount();
			/*******************************
			  Check _actionList for matches
			 *******************************/
			for (int i = 0; i < actionCount; i++) {
				// Overwritten for each candidate, so with no match it holds the last action
				// checked.
				_currentAction = avatar.GetAction(i);
				if (	checkMatchCaps(_currentAction) 
				    &&
				    (_currentAction.speedMin <= _speed && _speed <= _currentAction.speedMax)
				    &&
				    ((_currentAction.dirMin <= _relDirection && _relDirection <= _currentAction.dirMax) || (_currentAction.dirMin2 <= _relDirection && _relDirection <= _currentAction.dirMax2))
				    ) {
					
					
					if (_currentAction.isInterpolated) {
						// Morph runs only when the interpolated action changes; prevAction is set
						// only here, so plain clips in between do not reset it.
						if (prevAction != _currentAction.name) {
							DoInterpolation();
							prevAction = _currentAction.name;
						}
					} else {
						DoAnimation();
					}
					

					return;
				}
			}
		} catch (Exception e) {
			Debug.Log("Err: " + e.Message);
		}
		
	}

	public void RewindCurrentAction () {
		avatarAnimation.Rewind (currentAnimName);
	}

	private bool checkMatchCaps (Action action) {
		if (matchCaps.ArePresent (action.capsOn) && matchCaps.AreNotPresent(action.capsOff) ) {
			return true;
		} else {
			return false;
		}
	}
	
	// Clamp angle maintaining it on range -180, 180
	float clampAngle(float angle, float min, float max)
	{
		// One wrap is enough here: atan2 gives -180..180 and eulerAngles.y 0..360, so the
		// difference lies between -540 and 180.
		if (angle > 180) {
			angle-=360;
		} else if (angle < -180) {
			angle+=360;
		}
		
		return Mathf.Clamp(angle,min,max);
	}
}
