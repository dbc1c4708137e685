/*
 * Fades the GuiObject's color between colorFrom and colorTo, like a from/to pair, with the
 * inherited Tween setting the Lerp fraction each LateUpdate. Two one-shot flags chain the phases.
 * m_AutoOut makes the end of an in-fade start the out-fade, and m_AutoIn makes the end of an
 * out-fade start a new in-fade. With yoyoLoop set, each in-fade re-arms m_AutoOut and each
 * out-fade arms m_AutoIn, so the color cycles in, out, in, out while the component runs. Methods
 * taking an id act only when it equals this GameObject's name.
 */
using UnityEngine;

public class AnimColorFromToChild : Tweenable
{
    public Color colorTo = Color.white;
    public Color colorFrom = Color.white;
    public float animDurationTo = .5f;
    public float animDurationFrom = .5f;
    public easings easingTo;
    public easings easingFrom;
    public bool autoColorFrom = false;
    public bool yoyoLoop = false;
    public bool playOnStart = false;
    public bool modifiedOnStart = true;
    public bool AutoOut = false;

    private Color currentColor;
    private Color startColor;
    private Color endColor;
    private GuiObject obj;
    private bool m_AutoOut;
    private bool m_AutoIn;

    public AnimColorFromToChild() // This is a constructor
    {
    }

    // Use this for initialization
    void Awake()
    {
        obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
        t = new Tween(this);

        m_AutoOut = false;
        m_AutoIn = false;
        if (modifiedOnStart)
        {
            // With start and end equal, the shown color stays fixed whatever the tween value is
            // until a fade begins.
            currentColor = endColor = startColor = colorFrom;
        }
        else
        {
            currentColor = endColor = startColor = obj.color;
        }

        t.duration = animDurationTo;
        t.func = getEasingFunction((int)easingTo);
        t.rewind();// force seek to the beginning of the motion
        MotionFinishedEvent += new TweenEventHandler(ColorFromTo_onMotionFinished);

        if (playOnStart)
            this.goToColor(name);

    }

    // Update is called once per frame
    void LateUpdate()
    {
        update();
        currentColor = Color.Lerp(startColor, endColor, value);
        obj.color = currentColor;
    }

    /// <summary>
    /// Snaps all three colors to the resting color without stopping the tween, so the running Lerp
    /// then holds that color.
    /// </summary>
    public void Reset()
    {
        if (modifiedOnStart)
        {
            currentColor = endColor = startColor = colorFrom;
        }
        else
        {
            currentColor = endColor = startColor = obj.color;
        }
    }

    public void StartIn()
    {
        this.goToColor(name);
    }

    public void StartOut()
    {
        this.comeFromColor(name);
    }

    public void goToColor(string id)
    {
        if (name == id)
        {
            t.begin = 0;
            t.finish = 1;
            t.duration = animDurationTo;
            t.func = getEasingFunction((int)easingTo);
            startColor = colorFrom;
            endColor = colorTo;
            // yoyoLoop also arms the out-fade here, and this keeps the loop going after each
            // StartIn.
            if (AutoOut || yoyoLoop)
            {
                m_AutoOut = true;
            }
            start();
        }
    }

    public void comeFromColor(string id)
    {
        if (name == id)
        {
            t.begin = 0;
            t.finish = 1;
            t.duration = animDurationFrom;
            t.func = getEasingFunction((int)easingFrom);
            startColor = colorTo;
            endColor = colorFrom;
            start();
        }
    }

    public void setColor(string id)
    {
        setColorTo(id);
    }

    public void setColorTo(string id)
    {
        if (name == id)
        {
            goToColor(id);
            t.fforward();
        }
    }

    public void setColorFrom(string id)
    {
        if (name == id)
        {
            comeFromColor(id);
            t.fforward();
        }
    }

    void ColorFromTo_onMotionFinished(object obj)
    {
        if (m_AutoOut)
        {
            StartOut();
            // m_AutoIn is armed after StartOut and only when yoyoLoop is set. Because of the
            // else-if, one finish event triggers at most one follow-up phase.
            if(yoyoLoop)
                m_AutoIn = true;
            m_AutoOut = false;
        }
        else if (m_AutoIn)
        {
            StartIn();
            m_AutoIn = false;
        }
    }
}
