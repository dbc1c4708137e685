/*
 * Plays a sequence of textures loaded from a Resources folder on this GuiTexture by swapping its
 * texture on a repeating Interval timer. Start keeps the inspector texture and loads the frames,
 * then defers Play when playOnStart is set and the game is running. Play goes back to the first
 * frame and restarts the timer at one tick per 1/FPS seconds. Each tick, swapTexture shows the
 * current frame and moves the index by playMode. Once the index leaves the frame range, the
 * original texture comes back and the timer is cleared.
 */
using System;
using UnityEngine;

public class GuiAnimatedTexture : GuiTexture 
{
	
	public enum playModes {PlayOnce,Loop,Bounce,LoopBounce,RandomFrames}
	public playModes playMode;
	public string animatedTexturePath = "";
	public float FPS = 30;
	public bool playOnStart = true;
	private bool playingForward = true;
	private int currentTextureNum = 0;
	private UnityEngine.Object[] textures;
	private Texture2D  replacingTexture = null;
	private Texture2D originalTexture = null;
	// -1 while no timer runs, so Play never clears another component's slot.
	private int playIntervalId = -1;
	
	protected override void Start () 
	{
		base.Start();
		originalTexture = texture;
		
		if(animatedTexturePath == "") {
			print("Texture Path missing in AnimatedTexture ID: " + name);
		}
		else {
		
			textures = Resources.LoadAll(animatedTexturePath, typeof(Texture2D));
			
			if(playOnStart && Application.isPlaying) {
				Invoke("Play", 0);
			}
		}
	}
	
	public void Play() {
		Interval.ClearInterval(playIntervalId);
		currentTextureNum = 0;
		playingForward = true;
    	// At the default 30 FPS a tick is about 0.033 seconds.
    	float t = 1/FPS; //number of seconds
    	playIntervalId = Interval.SetInterval (t, new TimerElapsed (this.swapTexture), true);
	}

	void swapTexture (System.Object source, EventArgs e)
    {
    	if(textures == null) return;
    	// A PlayOnce or Bounce sequence that ran past its last frame ends on the next tick, so that
    	// frame is shown; with no frames loaded it ends at once.
    	if(currentTextureNum >= textures.Length || currentTextureNum < 0) {
    		texture = originalTexture;
    		Interval.ClearInterval(playIntervalId);
    		playIntervalId = -1;
    		return;
    	}
		
        replacingTexture =  (Texture2D) textures[currentTextureNum]; 
		texture = replacingTexture;
		switch (playMode)
		{
			case playModes.PlayOnce:
				currentTextureNum = currentTextureNum + 1;
				return;
			case playModes.Loop:
				currentTextureNum = currentTextureNum + 1;
				if(currentTextureNum == textures.Length)    currentTextureNum = 0;
				return;
			// With 3 frames, Bounce shows 0,1,2,2,1,0 and ends when the index reaches -1, so the
			// last frame is shown twice.
			case playModes.Bounce:
				if(playingForward) {
					currentTextureNum = currentTextureNum + 1;
					if(currentTextureNum == textures.Length) {
						currentTextureNum = currentTextureNum - 1;
						playingForward = false;					
					}
				} else {
					currentTextureNum = currentTextureNum - 1;
				}
				return;
			case playModes.LoopBounce:
				if(playingForward) {
					currentTextureNum = currentTextureNum + 1;
					if(currentTextureNum == textures.Length) {
						currentTextureNum--;
						playingForward = false;					
					}
				} else {
					currentTextureNum = currentTextureNum - 1;
					// Turning at either end shows the end frame twice, e.g. 1,0,0,1 on the way
					// down and back up.
					if(currentTextureNum < 0) {
						currentTextureNum = currentTextureNum + 1;
						playingForward = true;
					}
				}
				return;
			case playModes.RandomFrames:
				currentTextureNum = randomRangeExcept(0, textures.Length, currentTextureNum);
				return;
			default:
				return;
		}
    }
	
	private int randomRangeExcept (int min, int max, int exc)
	{
		// The int overload of Random.Range excludes max, so results lie in min..max-1. With a
		// single frame this returns min, since there is no other frame to pick.
		if (max - min <= 1) return min;
		int num = (int)Mathf.Floor(UnityEngine.Random.Range(min, max));
		while (num == exc)
		{
			num = (int)Mathf.Floor(UnityEngine.Random.Range(min, max));
		}
		return num;
	}

}
