/*
 * Runs the pre-race countdown. play321GO starts the music and shows the first of five ShowMessage
 * objects, and FixedUpdate moves to the next one each time the current message reports Done,
 * playing a sound at each step. After the last message, each non-null PlayerStateMaster in sm is
 * switched to INITIAL_THRUST. In Normal mode FixedUpdate first fills sm[1] to sm[3] from scene
 * objects found by name, and does nothing until all three resolve. Start builds the message array,
 * so it must run before play321GO.
 */
using UnityEngine;

public class CountdownManager : MonoBehaviour
{
	public CountdownManager instance;
	public PlayerStateMaster[] sm;
    private bool playSound = false;
	
	public ShowMessage getReady;
	public ShowMessage msg1;
	public ShowMessage msg2;
	public ShowMessage msg3;
	public ShowMessage go;

    private ShowMessage[] msg;
    private float countdown = 1.0f;
    private int current;
    private int index = 1;
    private bool start;
	
	private void Start()
	{
        // Ordered getReady, msg3, msg2, msg1, go, so stepping the index upward shows a countdown
        // from three to one.
        msg = new ShowMessage[5];
        msg[0] = getReady;
        msg[1] = msg3;
        msg[2] = msg2;
        msg[3] = msg1;
        msg[4] = go;
	}
	
	public void play321GO(System.Object sender)
	{
        MusicManager.instance.PlayMusic();
        playSound = true;
        start = true;
        current = 0;
        msg[current].Show();
	}

	
	private void FixedUpdate()
    {
        if (GameInfo.currentGameMode == GameInfo.GameMode.Normal)
        {
            // sm needs at least four slots; the three enemy slots are looked up by object name
            // until all are set, then this block is skipped.
            if (!sm[1] || !sm[2] || !sm[3])
            {
                GameObject enemy2 = GameObject.Find("Enemy02_V3"), enemy3 = GameObject.Find("Enemy03_V3"), enemy4 = GameObject.Find("Enemy04_V3");
                if (!enemy2 || !enemy3 || !enemy4)
                {
                    return;
                }
                sm[1] = enemy2.GetComponent<PlayerStateMaster>();
                sm[2] = enemy3.GetComponent<PlayerStateMaster>();
                sm[3] = enemy4.GetComponent<PlayerStateMaster>();
                if (!sm[1] || !sm[2] || !sm[3])
                {
                    return;
                }
            }
        }
		
		// Each tick moves forward by at most one message, and only after the shown one has fully
		// faded out.
		if (start && msg[current].state == ShowMessage.States.Done)
		{
			current++;
            
            
			// At current 4 (the go message) the GO sound plays, and so does SFX_321_GO further
			// down, since 4 is still below msg.Length.
			if (current == msg.Length-1)//-go
			{
                SoundEngine.Play(SoundEngine.SoundID.SFX_GO);
			}
            // After the last message every racer found is switched to the initial thrust state, starting the race;
            // start is cleared so this runs once.
            if (current >= msg.Length) {
                 start = false;
                 foreach (PlayerStateMaster p in sm)
                 {
                    if (p)
                        p.currentState.SwapState(BaseState.INITIAL_THRUST);
                 }
                 return;
            }

            SoundEngine.Play(SoundEngine.SoundID.SFX_321_GO);

            msg[current].Show();

            index++;
		}
	}
}
