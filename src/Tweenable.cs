using UnityEngine;

/// <summary>
/// Base of the components driven by a Tween. The subclass creates t, sets its begin, finish,
/// duration and func, calls start(), then calls update() once a frame and reads value.
/// </summary>
public class Tweenable : MonoBehaviour
{
    // One value per equation of Tween.cs; the order is the index getEasingFunction reads.
    public enum easings
    {
        noneEaseNone,
        noneEaseIn,
        noneEaseOut,
        noneEaseInOut,
        regularEaseIn,
        regularEaseOut,
        regularEaseInOut,
        strongEaseIn,
        strongEaseOut,
        strongEaseInOut
    }

    private static readonly easing[] s_Easings = {
        None.easeNone, None.easeIn, None.easeOut, None.easeInOut,
        Regular.easeIn, Regular.easeOut, Regular.easeInOut,
        Strong.easeIn, Strong.easeOut, Strong.easeInOut
    };

    public Tween t;

    public event TweenEventHandler MotionStartedEvent;
    public event TweenEventHandler MotionFinishedEvent;

    public float value { get; internal set; }

    public easing getEasingFunction(int e)
    {
        return s_Easings[e];
    }

    /// <summary>
    /// Rewinds to begin and plays from there; a running motion starts over.
    /// </summary>
    public void start()
    {
        t.rewind();
        t.playing = true;
        if (MotionStartedEvent != null)
            MotionStartedEvent(this);
    }

    /// <summary>
    /// Advances the motion by the real time passed since start, so it runs while time scale is 0.
    /// </summary>
    public void update()
    {
        if (!t.playing)
            return;
        t.time = Time.realtimeSinceStartup - t.startTime;
        if (t.time >= t.duration)
            t.fforward();
        else
            value = t.func(t.time, t.begin, t.finish - t.begin, t.duration);
    }

    public virtual void onMotionFinished(Tween tween)
    {
    }

    // The motion is stopped before the handlers run, so a handler may start a new one.
    internal void motionFinished()
    {
        t.playing = false;
        onMotionFinished(t);
        if (MotionFinishedEvent != null)
            MotionFinishedEvent(this);
    }
}

/// <summary>
/// One motion of value from begin to finish over duration seconds of real time, eased by func.
/// </summary>
public class Tween
{
    public float begin;
    public float finish;
    public float duration;
    public easing func = None.easeNone;

    internal bool playing;
    internal float time;
    internal float startTime;
    private Tweenable owner;

    public Tween(Tweenable owner)
    {
        this.owner = owner;
    }

    public void rewind()
    {
        time = 0;
        startTime = Time.realtimeSinceStartup;
        owner.value = begin;
    }

    /// <summary>
    /// Jumps to finish and reports the motion finished.
    /// </summary>
    public void fforward()
    {
        time = duration;
        owner.value = finish;
        owner.motionFinished();
    }

    /// <summary>
    /// Runs back from the current value to the old begin.
    /// </summary>
    public void yoyo()
    {
        float oldBegin = begin;
        begin = owner.value;
        finish = oldBegin;
        owner.start();
    }
}
