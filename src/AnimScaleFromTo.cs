/*
 * Grows the height of the GuiTexture on this GameObject by speed on each GuiAnimation_Update, from
 * minHeight until it passes maxHeight, then hides it and stops.
 */
using System;
using UnityEngine;

public class AnimScaleFromTo : GuiAnimation
{
    public float speed = 0.1f;

    private GuiTexture currentTexture;
    public int maxHeight;
    public int minHeight;
    public float time;
    private bool startScale;
    private float currentProgress;

    public AnimScaleFromTo() // This is a constructor
    {
    }

    // Use this for initialization
    public override void GuiAnimation_Awake()
    {
        // The texture starts hidden, and StartScale shows it.
        GuiUtils.SetVisible(this.gameObject, false);
        this.currentTexture = (this.gameObject.GetComponent(typeof(GuiTexture)) as GuiTexture);
        this.startScale = false;
    }

    // Update is called once per frame
    public override void GuiAnimation_Update()
    {
        if (startScale == true)
        {
            // currentProgress keeps the fraction that the whole-number height drops. Example: with
            // minHeight 10, maxHeight 20 and speed 0.1, the height reaches 21 and stops after
            // about 110 updates.
            currentProgress = currentProgress + speed;
            currentTexture.height = (int)Math.Floor(currentProgress);
            if (currentTexture.height > maxHeight)
            {
                StopScale();
            }
        }
    }

    void StopScale()
    {
        GuiUtils.SetVisible(this.gameObject, false);
        startScale = false;
        currentProgress = 0;
    }

    public void StartScale()
    {
        GuiUtils.SetVisible(this.gameObject, true);
        currentTexture.height = minHeight;
        currentProgress = minHeight;
        startScale = true;
    }
}
