// The start: does the Unity host's part for scene 0, the splash. It creates the splash screen's objects as the
// scene holds them, runs the stand-in's frames, types the unlock sequence, clicks the menu button once it
// shows, and prints what the screen shows, the sounds played, the unlock flags and the level asked for.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Play {
	static void Main() {
		Host.Reset();
		// saved between runs, beside the working folder
		PlayerPrefs.Path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");

		GameObject cameraGO = new GameObject("Main Camera");
		cameraGO.tag = "MainCamera";
		cameraGO.AddComponent<Camera>();
		new GameObject("IsCytera").AddComponent<IsCytera>();

		GameObject sounds = new GameObject("SoundEngine");
		sounds.SetActive(false);
		SoundEngine engine = sounds.AddComponent<SoundEngine>();
		engine.SoundGOs = new GameObject[(int)SoundEngine.SoundID.MAX];
		for (int i = 0; i < engine.SoundGOs.Length; i++) {
			GameObject go = new GameObject(((SoundEngine.SoundID)i).ToString());
			go.transform.parent = sounds.transform;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = new AudioClip { name = go.name };
			engine.SoundGOs[i] = go;
		}
		sounds.SetActive(true);

		GameObject gui = new GameObject("GUI");
		gui.SetActive(false);
		gui.AddComponent<GuiRoot>().visible = true;
		gui.AddComponent<GuiParameters>();
		GameObject buttonGO = new GameObject("MenuButton");
		buttonGO.transform.parent = gui.transform;
		GuiButton button = buttonGO.AddComponent<GuiButton>();
		button.x = 294; button.y = 300; button.width = 100; button.height = 30;
		button.scale = new Vector2(1f, 1f);
		button.color = Color.white;
		button.text = "MENU";
		button.MouseEnabled = true;
		GameObject splashGO = new GameObject("Splash");
		splashGO.transform.parent = gui.transform;
		GuiTexture splash = splashGO.AddComponent<GuiTexture>();
		splash.width = 688; splash.height = 375;
		splash.scale = new Vector2(1f, 1f);
		splash.color = Color.white;
		splash.depth = 10;
		splash.visible = true;
		splash.texture = new Texture2D(688, 375) { name = "Splash" };
		gui.SetActive(true);

		SplashMaster master = new GameObject("SplashMaster").AddComponent<SplashMaster>();
		master.button = button;
		master.loadingBar = new Texture2D(100, 10) { name = "LoadingBar" };

		// level 2 still streaming: the loading bar shows
		Host.StreamProgress = 0.5f;
		Frame("while level 2 streams");
		Console.WriteLine("unlocks loaded: " + Unlocks());

		foreach (char c in "ARIEL") {
			Input.Type(c.ToString());
			Host.Frame();
			Host.Frame();
		}
		Console.WriteLine("unlocks after typing ARIEL: " + Unlocks());

		Host.StreamProgress = 1f;
		Host.Frame();
		Frame("level 2 streamed");

		// the mouse over the button, pressed, released
		Rect r = button.finalRect;
		Input.SetMouse(r.x + r.width / 2, Screen.height - (r.y + r.height / 2));
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
		Console.WriteLine("sounds played: " + string.Join(", ", Host.Sounds));
		Console.WriteLine("levels asked for: " + string.Join(", ", Host.Levels));
	}

	static void Frame(string when) {
		Host.Frame();
		Console.WriteLine("screen " + when + ":");
		foreach (Host.Draw d in Host.Drawn) Console.WriteLine("  " + d);
	}

	static string Unlocks() {
		return string.Join(" ", Enumerable.Range(0, (int)GameInfo.Unlock.Max).Select(i => (GameInfo.Unlock)i + "=" + (GameInfo.unlock[i] ? 1 : 0)));
	}
}
