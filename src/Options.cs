/*
 * Holds the global pause and help state. The static state setter raises GamePaused, GameResumed,
 * ShowHelp and HideHelp on the single instance as the state changes. It also sets Time.timeScale
 * to 0 outside Game, and back to the scale captured in Awake when entering Game. Update toggles
 * Game and Pause on the Pause button while optionsEnabled is true. Awake must run before any state
 * change, since the setter goes through instance.
 */
using System;
using UnityEngine;


public class Options : MonoBehaviour
{
    public static Options instance;
    public static bool optionsEnabled;

	public enum State
	{
		Stoped,
		Help,
		Pause,
		Game,
	}
	
	/// <summary>
	/// Static, so it keeps its value across scene loads; Awake sets it back to Game.
	/// </summary>
	private static State _state = State.Game;
	
	public event OptionsHandler GamePaused;
	public event OptionsHandler GameResumed;
	public event OptionsHandler ShowHelp;
	public event OptionsHandler HideHelp;
	
	private static float currentScale;

    public void Awake()
    {
        instance = this;
        currentScale = Time.timeScale;
        state = State.Game;
        optionsEnabled = true;
    }
		
	public void Start()
    {

	}
		
    public void Update()
    {
		if (optionsEnabled && Input.GetButtonDown("Pause"))
        {
            // Pressing Pause while paused or in help resumes. The setter raises GameResumed when
            // leaving Pause, so it is raised here only when leaving Help.
            if (state == State.Pause || state == State.Help)
            {
                if (state == State.Help)
                    instance.GameResumed(instance);
                state = State.Game;
            } 
            else
            {
                state = State.Pause;
            }
        }
    }
	
	public static State state
    {
		get
        {
			return _state;
		}
		set
        {
			
			// Setting the current value raises no events and leaves the time scale alone; it only
			// reassigns and logs.
			if (value != _state)
            {
				// Leaving a state is handled before entering one, so Pause to Help raises
				// GameResumed and then ShowHelp, with time kept at 0.
				if (_state == State.Help)
                {
					instance.HideHelp(instance);
				}
				if (_state == State.Pause)
                {
					instance.GameResumed(instance);
				}
				if (value == State.Pause)
                {
					instance.GamePaused(instance);
				}
				if (value == State.Help)
                {
					instance.ShowHelp(instance);
				}
				if (value == State.Game)
                {
					Time.timeScale = currentScale;
				} else
                {
					Time.timeScale = 0.0f;
				}
			}
			
			_state = value;
			
			Debug.Log ("Status = " + _state);
		}
	}

    private void EnableOptions()
    {
        optionsEnabled = true;
    }
	
	/// <summary>
	/// Invoke with zero delay raises HideHelp later instead of during this call, and state is not
	/// changed.
	/// </summary>
	public void Hack()
    {
		Invoke("MoreHack", 0);
	}
	
	private void MoreHack()
    {
		HideHelp(this);
	}
}
