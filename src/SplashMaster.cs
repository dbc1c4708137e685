/*
 * Runs the splash scene. It starts the menu music, at once with the isCytera splash texture or
 * otherwise after 4 seconds, optionally wipes saved unlocks, loads them through GameInfo.Start,
 * and shows the menu button once the loader scene has fully streamed. OnGUI also watches for a
 * five-key sequence that, typed in order, unlocks every entry in GameInfo.
 */
using UnityEngine;

public class SplashMaster : MonoBehaviour 
{
	private KeyCode[] cheat;
	int currentCheatKey;
	bool cheatEnabled;
	public Texture2D cyteraSplash;
	public bool ClearData;
	public GuiButton button;
	public Texture2D loadingBar; //Sólo para esta escena, en la master scene no hace falta
	bool pressed = false;

	void Start () 
	{
		button.MouseEvent += ToMenu;
		button.visible = false;
		// The isCytera build starts the music at once and shows its own splash; the other build
		// starts the music after 4 seconds.
		if(IsCytera.instance.isCytera)
		{
			SoundEngine.Play(SoundEngine.SoundID.BGM_MUSIC_MAIN_MENU);
			
			GuiTexture cytera = gameObject.GetComponentInChildren<GuiTexture>();
			cytera.texture = cyteraSplash;
		}
		else Invoke("PlayDelayed", 4);

		// This runs before GameInfo.Start, so the defaults it has just saved are the values that
		// get loaded.
		if(ClearData)
		{
			GameInfo.ResetUnlocks();
			GameInfo.SaveUnlockPrefs();
		}

		GameInfo.Start();
		
		cheat = new KeyCode[5];
		cheat[0] = KeyCode.A;
		cheat[1] = KeyCode.R;
		cheat[2] = KeyCode.I;
		cheat[3] = KeyCode.E;
		cheat[4] = KeyCode.L;
		currentCheatKey = 0;
	}
	
	void PlayDelayed() 
	{
		SoundEngine.Play(SoundEngine.SoundID.BGM_MUSIC_MAIN_MENU);
	}

	public void ToMenu(object sender, MouseEventArgs mEvent)
	{
		if(mEvent.Type == MouseInteraction.MouseDown)
		{
			Application.LoadLevel((int)Levels.MENU);
		}
	}
	
	public void OnGUI()
	{
		float progress = Application.GetStreamProgressForLevel((int)Levels.LOADER);
		// Streaming progress reaches 1 only when streaming is complete; until then a fixed bar
		// texture is drawn.
		if(progress == 1)
		{
			button.visible = true;
		}
		else
		{
			Rect barPosition = new Rect(0,0,Screen.width, Screen.height);
			GUI.BeginGroup(barPosition);
			
			Debug.Log (loadingBar == null);
			Rect loadingBarPosition = new Rect(325f, 375f, 100f, 10f);
			GUI.DrawTexture(loadingBarPosition, loadingBar);
			
			GUI.EndGroup();
		}
		
		// pressed blocks repeats until no key is down, so each press advances the sequence once,
		// and a wrong key restarts it from the first key.
		if(Input.anyKeyDown  && !pressed)
		{
			pressed = true;
			if(!cheatEnabled)
			{
				if(Input.inputString.ToLower() == cheat[currentCheatKey].ToString().ToLower())
				{
					currentCheatKey++;

					if(currentCheatKey >= cheat.Length)
					{
						Debug.Log("CHEAT ON!");
						cheatEnabled = true;
						SoundEngine.Play(SoundEngine.SoundID.SFX_TOKEN);
						
						//Ahora meto todos los unlocks
						GameInfo.UnlockAll();
						
					}
				}
				else currentCheatKey = 0;
				 
			}
		}
		
		if(!Input.anyKeyDown) pressed = false;
	}




}
