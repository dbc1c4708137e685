/*
 * Moves the GuiObject on this GameObject between positionFrom and positionTo using the inherited
 * Tween. Update advances the tween and writes the blended position, truncated to whole units, to
 * obj.x and obj.y. goToPosition and comeFromPosition act only when the id equals this GameObject's
 * name.
 */
using System;
using UnityEngine;

// Move to any position, or...
// Move to from any position
public class AnimPositionFromTo : Tweenable
{
	public Vector3 positionTo;
	public Vector3 positionFrom;
	public float positionToDuration;
	public float positionFromDuration;
	public easings easingTo;
	public easings easingFrom;
	public Boolean modifiedOnStart;

	private Vector3 positionStart;
	private Vector3 positionEnd;
	private Vector3 positionOriginal;
	
    private Vector3 originalStart;
	private Vector3 originalEnd;

	private GuiObject obj;

	void Awake (){
		obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		t = new Tween(this);
		// Rests at positionFrom when modifiedOnStart, otherwise where the object was placed.
		positionOriginal = modifiedOnStart ? positionFrom : new Vector3(obj.x, obj.y, 0);
		// Equal start and end keep the object still at that spot until a move begins, whatever
		// value the tween holds.
		originalStart = originalEnd = positionOriginal;
		Reset();
	}

	// Update is called once per frame
	void Update (){
		
		update();
		
		Vector3 currentPosition = Vector3.Lerp(positionStart, positionEnd, value);
		
		// The cast truncates toward zero, so 12.9 becomes 12 and -0.5 becomes 0.
		obj.x = (int)currentPosition.x;
		obj.y = (int)currentPosition.y;
	}
	
	public void Reset()
    {
	    positionStart = originalStart;
	    positionEnd = originalEnd;
	}
	
	public void StartIn ()
    {
	    goToPosition(this.name);
	}

	public void StartOut ()
    {
	    comeFromPosition(this.name);
	}
	
	public void goToPosition (string id){
		if (this.name == id) {
			this.t.begin = 0;
			this.t.finish = 1;
			this.t.duration = positionToDuration;
			this.t.func = getEasingFunction((int)this.easingTo);
			positionStart = positionFrom;
			positionEnd = positionTo;
			start ();
		}
	}
	
	public void setPosition  (string id){
		if(this.name == id){
			goToPosition(id);
			this.t.fforward();
		}
	}
	
	public void comeFromPosition (string id){
		if (this.name == id) {
		    
            // t is created only in Awake, so a call that arrives before Awake logs this message
            // and returns.
            if (t == null)
            {
                Debug.Log("Warning t is null. Prevent a browser crash.");
                return;
            }

			this.t.begin = 0;
			this.t.finish = 1;
			this.t.duration = positionFromDuration;
			this.t.func = getEasingFunction((int)this.easingFrom);
			positionStart = positionTo;
			positionEnd = positionFrom;
			start ();
		}
	}
}
