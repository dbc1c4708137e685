/*
 * Binds a GuiToggle to the global mute. The static soundDisabled flag survives scene loads and is
 * reapplied to the toggle in Start, and both handlers set the volume to 0 or 1.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour 
{
	GuiToggle gt;
	public static bool soundDisabled = false;
	public static SoundButton instance;
	// Use this for initialization
	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		gt = GetComponent<GuiToggle>();
		gt.ToggleEvent += ToggleSound;
		gt.Toggle(soundDisabled);
	}
	
	//Privo con este porque el toggle acaba llamando al toggleSound2	
	public void ToggleSound(object sender, bool toggle) 
	{ 
		soundDisabled = toggle;
		if(soundDisabled) SoundEngine.SetVolume(0);
		else SoundEngine.SetVolume(1);
	
	}
	/// <summary>
	/// Unlike ToggleSound, this also moves the toggle to match the flag.
	/// </summary>
	public void ToggleSound2(object sender, bool toggle) 
	{ 
		soundDisabled = toggle;
		if(soundDisabled) SoundEngine.SetVolume(0);
		else SoundEngine.SetVolume(1);
		gt.Toggle(soundDisabled);
	}
}
