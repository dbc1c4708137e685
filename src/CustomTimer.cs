using System;

// Timer Elapsed Delegate Def
public delegate void TimerElapsed(object source, EventArgs e);

// Timer Implementation
public class CustomTimer
{
    // Instance values.
    private float callbackTime;
    private float startTime;
    private bool loop;

    // Create an event for when an elapsed time has passed.
    public event TimerElapsed OnTimerEvent;

    public CustomTimer()
    {
    }

    //Activates the timer.
    public void Wake(float timeAtStart, float waitTime, TimerElapsed callback)
    {
        // Times share whatever clock the caller passes to UpdateTimer; Interval uses
        // realtimeSinceStartup in seconds.
        this.startTime = timeAtStart;
        this.callbackTime = waitTime;
        this.loop = false;
        // Handlers accumulate with +=, so waking the same timer twice fires both callbacks until
        // Sleep clears them.
        this.OnTimerEvent += callback;
    }

    //Activates the timer with a loop flag.
    public void Wake(float timeAtStart, float waitTime, TimerElapsed callback, bool doLoop)
    {
        this.startTime = timeAtStart;
        this.callbackTime = waitTime;
        this.loop = doLoop;
        this.OnTimerEvent += callback;
    }

    //Stops the timer.
    public void Sleep()
    {
        // Dropping all handlers makes UpdateTimer a no-op until Wake is called again.
        OnTimerEvent = null;
    }

    //Called every frame
    public void UpdateTimer(float currentTime)
    {
        // Check if time has elapsed & method exists.
        if (currentTime - this.startTime > this.callbackTime && this.OnTimerEvent != null)
        {
            // Call the event.
            this.OnTimerEvent(this, null);

            // Loop the timer or turn it off.
            if (loop)  { this.startTime = currentTime; }
            else { this.callbackTime = float.PositiveInfinity; }
        }
    }
}
