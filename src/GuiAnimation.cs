/*
 * Base component for GUI animations. It finds the GuiObject and the optional GuiObjectContainer on
 * its GameObject, drives a tween from 0 to 1, and calls virtual hooks that subclasses override to
 * apply the tween value. In and Out set the tween's duration and easing, then call the matching
 * hook, which starts the tween. Auto chains the two: once a motion finishes and InOutDelayTime has
 * passed in real time, Update runs the opposite direction. With Both, In and Out therefore
 * alternate indefinitely.
 */
using UnityEngine;

public class GuiAnimation : Tweenable {
	public enum Automatic { None, In, Out, Both }
	
	public Automatic			Auto;
	public float 				InDuration = 0.5f;
	public float 				OutDuration = 0.5f;
	public float				InOutDelayTime = 0.0f;
	public Tweenable.easings	InEasing;
	public Tweenable.easings	OutEasing;
	
	[HideInInspector]
	public GuiObject m_GuiObject;
	[HideInInspector]
	public GuiObjectContainer m_Container;
	bool m_IsContainer = false;

	bool m_Finished;
	Automatic m_Auto = Automatic.None;
	Automatic m_CurrentState = Automatic.None;
	
	float m_DelayTimer;
	
	private void Awake() {
		m_GuiObject = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
		m_Container = (GuiObjectContainer)gameObject.GetComponent(typeof(GuiObjectContainer));
		
		m_IsContainer = false;
		if(m_Container != null)
			m_IsContainer = true;

		m_Auto = Automatic.None;
		m_CurrentState = Automatic.None;
		
		t					= new Tween(this);
        t.duration 			= InDuration;
        t.func 				= getEasingFunction((int)InEasing);
        t.rewind();
		
		MotionStartedEvent	+= new TweenEventHandler(OnMotionStarted);
		MotionFinishedEvent	+= new TweenEventHandler(OnMotionFinished);
		
		m_Finished = true;
		
		GuiAnimation_Awake();
		// Only In and Both start playing by themselves at Awake; Out waits for a manual In.
		if(Auto == Automatic.In || Auto == Automatic.Both)
			In();
	}
	
	public void Restart() {
		GuiAnimation_Reset();
		t.rewind();
	}
	
	void Update () {
		update();
		
		// m_Auto holds the next automatic direction and is only ever None, In or Out, so the Both
		// test never matches here. It is cleared before the call, and In or Out sets it again when
		// Auto asks for a return trip.
		if(m_Auto != Automatic.None && m_Finished && Time.realtimeSinceStartup - m_DelayTimer >= InOutDelayTime) {
			if(m_Auto == Automatic.Out || m_Auto == Automatic.Both) {
				m_Auto = Automatic.None;
				Out();
			} else if(m_Auto == Automatic.In || m_Auto == Automatic.Both) {
				m_Auto = Automatic.None;
				In();
			}
		}
		
		GuiAnimation_Update();
	}
	
	public bool IsContainer() { return m_IsContainer; }
	
	public void In() {
		if(t == null) {
			Debug.Log("Tween is null");
			return;
		}
		
		if(Auto == Automatic.Out || Auto == Automatic.Both)
			m_Auto = Automatic.Out;
		
		m_CurrentState = Automatic.In;
		m_Finished = false;
		// Both directions tween from 0 to 1. Subclasses swap their own start and end values to run
		// backwards.
		t.begin = 0;
		t.finish = 1;
		t.duration = InDuration;
		t.func = getEasingFunction((int)InEasing);
		GuiAnimation_In();
	}
	
	public void Out() {
		if(t == null) {
			Debug.Log("Tween is null");
			return;
		}
		
		if(Auto == Automatic.In || Auto == Automatic.Both)
			m_Auto = Automatic.In;
			
		m_Finished = false;
		m_CurrentState = Automatic.Out;
		t.begin = 0;
		t.finish = 1;
		t.duration = OutDuration;
		t.func = getEasingFunction((int)OutEasing);
		GuiAnimation_Out();
	}

	public Automatic GetCurrentState() { return m_CurrentState; }
	public bool HasFinished() { return m_Finished; }
	
	private void OnMotionStarted(object sender) { }
	
	private void OnMotionFinished(object sender) { m_DelayTimer = Time.realtimeSinceStartup; m_Finished = true; }
	
	public virtual void GuiAnimation_Awake() { }
	public virtual void GuiAnimation_Reset() { }
	public virtual void GuiAnimation_Update() { }
	public virtual void GuiAnimation_In() { }
	public virtual void GuiAnimation_Out() { }

}
