/*
 * Pulses the color of the GuiObject on this GameObject from maxColor to minColor over animDuration
 * with the inherited Tween, starting in Awake. Each finished motion calls t.yoyo() on the same
 * tween instead of stopping. StartOut does nothing, so the pulse has no out phase.
 */
using UnityEngine;

public class AnimScreenLights : Tweenable
{
    public Color minColor = Color.white;
    public Color maxColor = Color.white;
    public float animDuration = .5f;
    private Color normalColor;
    private Color currentColor;
    private Color startColor;
    private Color endColor;
    private GuiObject obj;

    public AnimScreenLights() // This is a constructor
    {
    }

    // Use this for initialization
    void Awake()
    {
        obj = (GuiObject)gameObject.GetComponent("GuiObject");
        t = new Tween(this);
        // screenLightsGlow below overwrites these at once, so they only set the colors before the
        // first motion.
        endColor = startColor = obj.color;
        t.duration = animDuration;
        t.rewind();// force seek to the beginning of the motion
        screenLightsGlow();
    }

    // Update is called once per frame
    void Update()
    {
        update();
        currentColor = Color.Lerp(startColor, endColor, value);
        obj.color = currentColor;
    }

    public void StartIn()
    {
        screenLightsGlow();
    }

    public void StartOut()
    {
    }

    private void screenLightsGlow()
    {
        t.begin = 0;
        t.finish = 1;
        t.duration = animDuration;
        startColor = maxColor;
        endColor = minColor;
        this.start();
    }

    public override void onMotionFinished(Tween tween)
    {
        t.yoyo();
    }
}
