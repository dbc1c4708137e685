/*
 * Reveals a GuiLabel's text one character per timer tick. Start saves the label's text and blanks
 * it. startTyping restarts from empty at playFPS characters per second, and skipTyping stops the
 * timer and shows the full text at once.
 */
using System;
using UnityEngine;

public class AnimLabelTextType : MonoBehaviour
{
    public float playFPS = 30f;
    private GuiLabel obj;
    private string currentText;
    private int currentCharNum;
    // -1 until a timer is set, and again once it is cleared, so no clear hits another component's slot.
    private int playIntervalId = -1;

    public AnimLabelTextType() // This is a constructor
    {
    }

    // Use this for initialization
    void Start()
    {
        obj = (gameObject.GetComponent(typeof(GuiLabel)) as GuiLabel);
        currentText = obj.text;
        obj.text = "";
    }

    public void StartIn()
    {
        this.startTyping(name);
    }

    public void StartOut()
    {
        this.skipTyping(name);
    }

    private void startTyping(string id)
    {
        if (id != name)
        {
            return;
        }
        Interval.ClearInterval(playIntervalId);
        playIntervalId = -1;
        currentCharNum = 0;
        obj.text = "";
        // The first character appears at once rather than one tick later. Example: 12 characters
        // at 30 FPS take 11 more ticks, about 0.37 s.
        typeChar(this, null);
        // With empty text no timer is set, and the call above added nothing.
        if (currentText.Length > 0)
        {
            float refreshRate = 1f/playFPS;
            playIntervalId = Interval.SetInterval(refreshRate, typeChar, true);
        }
    }

    private void skipTyping(string id)
    {
        if (id != name)
        {
            return;
        }
        Interval.ClearInterval(playIntervalId);
        playIntervalId = -1;
        obj.text = currentText;
        obj.SetText(obj.text);
    }

    private void typeChar(object source, System.EventArgs e)
    {
        if (currentCharNum < currentText.Length)
        {
            obj.text += currentText[currentCharNum];
            // GuiLabel draws only what SetText built.
            obj.SetText(obj.text);
            currentCharNum++;
        }
        else
        {
            // The timer clears itself one tick after the last character.
            Interval.ClearInterval(playIntervalId);
            playIntervalId = -1;
        }
    }

    void OnDisable()
    {
        Interval.ClearInterval(playIntervalId);
        playIntervalId = -1;
    }
}
