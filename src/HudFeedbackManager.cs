/*
 * Picks the end-of-race HUD feedback. ShowRaceOver checks disqualification, then time up, then an
 * unlock after GameInfo.Finish, and shows the first message that applies. From then on Update
 * accumulates time and calls FinishLineTrigger.instance.EndRace when it passes timeForRaceOver.
 * When no message applies, time is preset to the limit, so the race ends on the next frame.
 */
using UnityEngine;

public class HudFeedbackManager : MonoBehaviour 
{
    public ShowMessage takedownMessage;
    public ShowMessage disqualifiedMessage;
    public ShowMessage timeOutMessage;
    public ShowMessage unlockMessage;

    public static HudFeedbackManager instance;
    private float time;

	// Use this for initialization
	public void Start () 
    {
        // The static instance is set only in Start, so callers must not use it earlier.
        instance = this;
	}

    public void ShowTakeDownMessage() 
    {
        takedownMessage.Show();
    }

    private void ShowDisqualifiedMessage()
    {
        disqualifiedMessage.Show();
    }

    private void ShowUnlockMessage() 
    {
        unlockMessage.Show();
    }

    private void ShowTimeOutMessage()
    {
        timeOutMessage.Show();
    }

    private bool showRaceOver;

    private float timeForRaceOver = 2.5f;

	// Update is called once per frame
	void Update () 
    {
        if (showRaceOver)
        {
            time += Time.deltaTime;
            if (time > timeForRaceOver)
            {
                FinishLineTrigger.instance.EndRace();
            }
        }
	}

    public void ShowRaceOver() 
    {
        showRaceOver = true;

        if (WrongSideTrigger.raceOver) 
        {
            ShowDisqualifiedMessage();
        }
        else if (TimeCount.instance.GetState() == TimeCount.TimerState.TimeUp)
        {
            ShowTimeOutMessage();
        }
        else if (GameInfo.Finish(PositionManager.instance.MainCharacter.currentPosition))
        {
            ShowUnlockMessage();
        }
        else
        {
            // With the strict > in Update, the next frame adds deltaTime, for example 2.5 + 0.016
            // > 2.5, and ends the race at once.
            time = timeForRaceOver;
        }
    }
}
