/*
 * Fades the color of the GuiObject on this GameObject between colorFrom and colorTo, using the
 * Tween inherited from Tweenable. goToColor and comeFromColor set the tween's range, duration and
 * easing, set the two end colors, and then start it. LateUpdate advances the tween each frame and
 * writes Color.Lerp of the two colors at the tween value onto the object. Each method taking an id
 * acts only when the id equals this GameObject's name, so one id can be sent to many objects and
 * reach only the named one. With AutoOut set, the end of an in-fade starts the out-fade once.
 */
using UnityEngine;

public class AnimColorFromTo : Tweenable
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

    public AnimColorFromTo() // This is a constructor
    {
    }

    // Use this for initialization
    void Awake()
    {
        // obj and t are created only here, so Awake must run before any other method of this
        // component.
        obj = (GuiObject)gameObject.GetComponent(typeof(GuiObject));
        t = new Tween(this);

        m_AutoOut = false;

        if (modifiedOnStart)
        {
            // Start and end are the same color, so the object shows this color whatever value the
            // tween holds until a fade begins.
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
            // Arms the one-shot out-fade that ColorFromTo_onMotionFinished launches when this
            // motion ends.
            if (AutoOut)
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
            // yoyoLoop is used up here: the first out-fade starts from the color currently shown
            // instead of colorTo, and the flag then stays false.
            if (yoyoLoop)
            {
                yoyoLoop = false;
                startColor = currentColor;
            }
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
            m_AutoOut = false;
        }
    }
}
