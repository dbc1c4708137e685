/*
 * A countdown driven by the frame loop. The clock s_FixedTimer advances only while Running.
 * Remaining time is totalTime minus the time elapsed since initialTime, so AddTime extends the
 * limit by moving initialTime later. Awake picks the limit by difficulty, and Start leaves the
 * timer Stopped. StartCount restarts it Running with one extra second. Reaching zero switches to
 * TimeUp and shows race-over feedback.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour
{
	public float timeRewardForFlag = 3.0f;
	
	float initialTimeFromStart;

    public enum TimerState
    {
        Stopped,
        Paused,
        Running,
		TimeUp,
    }

    [HideInInspector]
	public float levelTime = 60.0f;
	public float levelTimePro = 60.0f;
	public float levelTimeAmateur = 60.0f;

    TimerState state;
    float maxTime;
    float initialTime;
    float currentTime;
	public static TimeCount instance;

    float totalTime;
	bool timeAdded;
	float timeToAdd;

    /// <summary>
    /// Static, so it survives the instance; Start and StartCount reset it to zero.
    /// </summary>
    static float s_FixedTimer = 0.0f;
	
	public Rect r;
	
	void Awake()
	{

		instance = this;
		
		float f;
		
		if(GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Pro)
		{
			f = levelTimePro;
			levelTime = f;
			totalTime = f;
			maxTime = f;
		}
		else
		{
			f = levelTimeAmateur;
			levelTime = f;
			totalTime = f;
			maxTime = f;
		}
	}
	
    public void Start()
    {
        initialTimeFromStart = 0.0f;
		s_FixedTimer = 0.0f;
        totalTime = levelTime;
        initialTime = 0.0f;
        // With both clocks at zero, currentTime equals the full level time.
        currentTime = totalTime - (s_FixedTimer - initialTime);
        state = TimerState.Stopped;
    }
	
	public void StartCount()
	{
        initialTimeFromStart = 0.0f;
		s_FixedTimer = 0.0f;
        totalTime = levelTime;
        initialTime = 0.0f;
       	currentTime = totalTime - (s_FixedTimer - initialTime);
		initialTimeFromStart = s_FixedTimer;
		// Example: a 60-second level restarts with totalTime 61.
		ResetTime(totalTime+1);
	}
	
	void OnGUI()
	{
		GUI.color = new Color(0,0,0);
		GUI.Label(r,"Time: " + GetTime());
	}

    void Update()
    {
        switch (state)
        {
            case TimerState.Stopped:
                break;
            case TimerState.Running:
                {	
                    // Only Running advances the clock. Paused has no case and Stopped breaks, so
                    // neither counts time.
                    s_FixedTimer += Time.smoothDeltaTime;	
                    currentTime = totalTime - (s_FixedTimer - initialTime);
					// Example: totalTime 61, one flag moving initialTime to 3, and s_FixedTimer
					// reaching 64 give currentTime 0 and TimeUp.
					if (currentTime <= 0.0f)
                    {
                        // we are finished!
                        state = TimerState.TimeUp;
						HudFeedbackManager.instance.ShowRaceOver();
                    }
                }
                break;
			case TimerState.TimeUp:
				break;
        }
    }

    public void ResetTime(float newTime)
    {
        initialTime = s_FixedTimer;
        totalTime = newTime;
        state = TimerState.Running;
        currentTime = totalTime - (s_FixedTimer - initialTime);
    }
	
	public float GetTotalTime()
	{
		return totalTime;	
	}

    public float GetTime() 
    { 
        return currentTime;  
    }
	
	public TimerState GetState() 
    { 
        return state; 
    }
	
	/// <summary>
	/// Time since StartCount. initialTimeFromStart is zero afterward, and flag bonuses do not
	/// change it.
	/// </summary>
	public float GetTimeFromStart() { return s_FixedTimer - initialTimeFromStart; }
	
	public void AddTime()
	{	
		// Shifting the start point later by timeRewardForFlag raises currentTime by that much at
		// the next Running update.
		initialTime += timeRewardForFlag;
	}
	
	public void Stop() 
    { 
        state = TimerState.Stopped; 
    }

    public void Pause() 
    { 
        state = TimerState.Paused; 
    }

    public void Resume() 
    { 
        state = TimerState.Running; 
    }

}
