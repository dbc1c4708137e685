/*
 * Shows a race-over label and a restart button once the main character enters this trigger.
 * Entering also strengthens the camera glow and freezes time; Start clears the static flag so each
 * level load begins un-ended.
 */
using UnityEngine;

public class EndDemo : MonoBehaviour {
	public static bool demoEnd;
	
	public Rect demoEndRect, demoRestartRect;
	
	private GlowEffect cameraGlow;
	
	public GUISkin skin;
	
	void Start() {
		demoEnd = false;
		cameraGlow = (GlowEffect)Camera.main.GetComponent(typeof(GlowEffect));
	}
	
	void OnGUI() {
		GUI.skin = skin;
		
		GUI.color = Color.black;
		if(demoEnd) {
			GUI.color = Color.black;
			GUI.Label(demoEndRect, " RACE OVER ");
			if(GUI.Button(demoRestartRect, "Restart Game")) {
				// Time scale is global and survives level loads, so it must return to 1 or the
				// menu would stay frozen.
				Time.timeScale = 1;
				Application.LoadLevel((int)Levels.MENU);
			}
		}
	}
	
	void OnTriggerEnter(Collider c) {
		if(c.gameObject.layer == (int)Constants.Layers.MainCharacter) {
			cameraGlow.blurIterations = 3;
			cameraGlow.glowIntensity = 0.5f;
			cameraGlow.glowTint = Color.white;
			demoEnd = true;
			Time.timeScale = 0;
		}
	}
}
