/*
 * Makes the GuiObject on this GameObject blink by flipping its visibility on Interval timers.
 * intermitenceIn blinks at fadeFPS for fadeDuration seconds, then leaves the object visible and,
 * if playFPS is non-zero, starts an endless blink at playFPS. intermitenceOut stops that blink,
 * blinks at fadeFPS for fadeDuration, and ends hidden. All timers share changeVisibility and the
 * currentlyVisible toggle, and each timer's id is kept so it can be cleared.
 */
using System;
using UnityEngine;

public class AnimIntermitence : MonoBehaviour
{
    public float fadeDuration = .5f;
    public float fadeFPS = 30f;
    public bool playOnStart = false;
    public float playFPS = 0f;
    private GuiObject obj;
    private bool currentlyVisible;
    // -1 until a timer is set, and again once it is cleared, so no clear hits another component's slot.
    private int playIntervalId = -1;
    private int inIntervalId = -1;
    private int outIntervalId = -1;

    public AnimIntermitence() // This is a constructor
    {
    }

    // Use this for initialization
    void Start()
    {
        obj = (GuiObject)gameObject.GetComponent("GuiObject");
        currentlyVisible = false;
        obj.visible = currentlyVisible;
        if (playOnStart)
            startIntermitence();
    }

    public void StartIn()
    {
        this.intermitenceIn(name);
    }

    public void StartOut()
    {
        this.intermitenceOut(name);
    }
    private void startIntermitence()
    {
        if (playFPS != 0)
        {
            // Example: playFPS 4 gives a 0.25 s tick, so the object is shown for one tick and
            // hidden for the next.
            float refreshRate = 1f/playFPS;
            Interval.ClearInterval(playIntervalId);
            playIntervalId = Interval.SetInterval(refreshRate, changeVisibility, true);
        }
    }

    private void skipIntermitenceIn(string id)
    {
        if (id != name)
        {
            return;
        }
        cancelIntermitenceIn();
    }
    private void intermitenceIn(string id)
    {
        if (id == name && fadeFPS != 0)
        {
            float refreshRate = 1 / fadeFPS;
            // Any earlier in-timer is cleared first, so a repeated StartIn does not leave two
            // timers flipping visibility.
            Interval.ClearInterval(inIntervalId);
            inIntervalId = Interval.SetInterval(refreshRate, changeVisibility, true);
            // Invoke finds the method by its name, so this string must match cancelIntermitenceIn
            // exactly.
            Invoke("cancelIntermitenceIn", fadeDuration);
        }
    }
    private void cancelIntermitenceIn()
    {
        Interval.ClearInterval(inIntervalId);
        inIntervalId = -1;
        obj.visible = true;
        startIntermitence();
    }
    private void intermitenceOut(string id)
    {
        if (id == transform.name && fadeFPS != 0)
        {
            float refreshRate = 1 / fadeFPS;
            Interval.ClearInterval(playIntervalId);
            playIntervalId = -1;
            Interval.ClearInterval(outIntervalId);
            outIntervalId = Interval.SetInterval(refreshRate, changeVisibility, true);
            Invoke("cancelIntermitenceOut", fadeDuration);
        }
    }
    private void cancelIntermitenceOut()
    {
        Interval.ClearInterval(outIntervalId);
        outIntervalId = -1;
        obj.visible = false;
    }
    private void changeVisibility(object source, System.EventArgs e)
    {
        obj.visible = currentlyVisible;
        // Applies the stored state and then flips it, so successive ticks alternate between shown
        // and hidden.
        if (!currentlyVisible)
        {
            currentlyVisible = true;
        }
        else
        {
            currentlyVisible = false;
        }
    }

    void OnDisable()
    {
        Interval.ClearInterval(playIntervalId);
        Interval.ClearInterval(inIntervalId);
        Interval.ClearInterval(outIntervalId);
        playIntervalId = inIntervalId = outIntervalId = -1;
    }
}
