/*
 * Fades a message in, holds it, and fades it out. Show activates the first child and enters
 * Appear. Update then steps Appear, Show, Disappear and Done using frame time, changing the alpha
 * of every GuiLabel and GuiTexture under the object. Other code polls state for Done to chain
 * messages. Start finds the child and collects the components, so it must run before Show.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour 
{
    public enum States
    {
        None,
        Appear,
        Show,
        Disappear,
        Done
    }

    public States state;
    public float timeforAppear=1.0f;
    public float timeforStay = 1.0f;

    GameObject labelGroup;
    GuiTexture[] textures;
    GuiLabel[] labels;

    Component[] comps;
    private int size;

    private float time;

    Color c;

	public void Start () 
    {
        // The first child is the group toggled on Show and off at Done; the object must have at
        // least one child.
        labelGroup = transform.GetChild(0).gameObject;
        labelGroup.active = false;

        // includeInactive is true because the group holding the labels was just deactivated.
        comps = GetComponentsInChildren(typeof(GuiLabel), true);
        size = comps.Length;
        labels = new GuiLabel[size];
        for (int i = 0; i < size; i++) 
        {
            labels[i] = (GuiLabel)comps[i];
        }

        comps = GetComponentsInChildren(typeof(GuiTexture), true);
        size = comps.Length;
        textures = new GuiTexture[size];
        for (int i = 0; i < size; i++)
        {
            textures[i] = (GuiTexture)comps[i];
        }
	}


    public virtual void Show()
    {
        labelGroup.active = true;

        state = States.Appear;

        // Calling Show again mid-fade restarts from zero alpha timing.
        time = 0;
	}

	private void Update()
    {
        switch (state)
        {
            case ShowMessage.States.Appear:
                time += Time.deltaTime;
                for (int i = 0; i < labels.Length; i++)
                {
                    c = labels[i].GUIStyle.normal.textColor;
                    // t is time/timeforAppear and is clamped to 0..1; between 0 and 1 LerpAngle
                    // acts as a plain lerp, so time 0.25 with timeforAppear 1 gives alpha 0.25.
                    c.a = Mathf.LerpAngle(0, 1, time / timeforAppear);
                    labels[i].GUIStyle.normal.textColor = c;
                }

                for (int i = 0; i < textures.Length; i++)
                {
                    c = textures[i].color;
                    c.a = Mathf.LerpAngle(0, 1, time / timeforAppear);
                    textures[i].color = c;
                }

                // Strict >, so one more frame is spent in Appear after time reaches the limit.
                if (time > timeforAppear)
                {
                    state = States.Show;
                    time = 0;
                }
                break;
            case ShowMessage.States.Show:
                time += Time.deltaTime;
                if (time > timeforStay)
                {
                    state = States.Disappear;
                    time = 0;
                }
                break;
            case ShowMessage.States.Disappear:
                time += Time.deltaTime;
                for (int i = 0; i < labels.Length; i++)
                {
                    c = labels[i].GUIStyle.normal.textColor;
                    // Fading out reuses timeforAppear as its duration; timeforStay only sets the
                    // hold.
                    c.a = Mathf.LerpAngle(1, 0, time / timeforAppear);
                    labels[i].GUIStyle.normal.textColor = c;
                }

                for (int i = 0; i < textures.Length; i++)
                {
                    c = textures[i].color;
                    c.a = Mathf.LerpAngle(1, 0, time / timeforAppear);
                    textures[i].color = c;
                }
                if (time > timeforAppear)
                {
                    state = States.Done;
                    // Done is left only by another Show; in None and Done, Update does nothing.
                    labelGroup.active = false;
                    time = 0;
                }
                break;
        }
	}
}
