/*
 * Plays the in-game music as an intro followed by a main track. Start publishes the instance,
 * PlayMusic plays the intro, and Update polls the intro until it starts the main track.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour 
{
    public static MusicManager instance;

    private void Start()
    {
        MusicManager.instance = this;
    }

    public void PlayMusic() 
    {
        SoundEngine.Play(SoundEngine.SoundID.BGM_INGAME_INTRO);
        // Update does nothing until this state is set.
        state = States.Intro;
    }

    private void Update() 
    {
        switch (state) 
        {
            case States.None:
                break;
            case States.Intro:
                // The main track starts once, as the intro nears its end rather than after it stops.
                if (SoundEngine.IsNearEnding(SoundEngine.SoundID.BGM_INGAME_INTRO)) 
                {
                    SoundEngine.Play(SoundEngine.SoundID.BGM_INGAME);
                    state = States.MusicIngame;
                }
                break;
            case States.MusicIngame:
                break;
        }
    }

    enum States
    {
        None = 0,
        Intro,
        MusicIngame,
    }
    States state;
}
