/*
 * Covers the race's pause flow (pause key, HUD pause button, resume, help, restart, quit popup),
 * Options state events, SoundEngine play, delay and stop, the music intro handover, a mute toggle
 * that survives level loads, and the page bridge through ExternalInterface. The constructor resets
 * Host and static state that would otherwise carry over between tests. PauseScene builds the pause
 * screen, quit popup, help pages and pause button, and Paused and Playing check time scale,
 * visibility and the HUD's active state together. Sounds builds a SoundEngine whose clips are
 * named after their IDs, so Played can count by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using ID = SoundEngine.SoundID;

namespace Game.Tests
{
	public class PauseSoundWebTests
	{
		GameObject root;
		GuiGroup pause, quit, help;
		GuiButton pauseButton, helpResume;
		PauseManager pm;
		QuitPopup popup;

		public PauseSoundWebTests()
		{
			Host.Reset();
			Host.ThrowErrors = true;
			// Private statics, set through reflection: the game state starts as Game and helpShown
			// as true.
			typeof(Options).GetField("_state", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Options.State.Game);
			typeof(HelpHandler).GetField("helpShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
			SoundButton.soundDisabled = false;
			ExternalInterface.flashID = null;
		}

		void Gui()
		{
			root = new GameObject("GUI");
			root.AddComponent<GuiRoot>().visible = true;
			root.AddComponent<GuiParameters>();
		}

		// A widget 100x30 at (x, y) of its parent; groups sit at the screen's origin.
		T W<T>(Component parent, int x = 0, int y = 0) where T : GuiObject
		{
			GameObject go = new GameObject(typeof(T).Name);
			go.transform.parent = parent.transform;
			T o = go.AddComponent<T>();
			o.x = x; o.y = y; o.width = 100; o.height = 30;
			o.color = Color.white;
			o.visible = o.MouseEnabled = true;
			if (o is GuiButton) (o as GuiButton).GUIStyle = new GUIStyle();
			return o;
		}

		// Holds a key, button or mouse button down for a frame, then lets it go for a frame.
		static void Press(System.Action<bool> hold)
		{
			hold(true);
			Host.Frame();
			hold(false);
			Host.Frame();
		}

		static void PressPause() { Press(down => Input.SetButton("Pause", down)); }

		static void Click(GuiObject b)
		{
			// Aims at the widget's own x and y, which match its screen place only because its
			// parents sit at the origin. One frame to hover, then press and release.
			Input.SetMouse(b.x + 5, Screen.height - b.y - 5);
			Host.Frame();
			Press(down => Input.SetMouseButton(0, down));
		}

		// The race scene's pause screen, quit popup, help pages and HUD pause button; the HUD itself stays idle.
		void PauseScene()
		{
			new GameObject("Options").AddComponent<Options>();
			(Hud.instance = new GameObject("HUD").AddComponent<Hud>()).enabled = false;
			Gui();
			pauseButton = W<GuiButton>(root.transform, 580, 0);
			pauseButton.gameObject.AddComponent<PauseButton>();
			pause = W<GuiGroup>(root.transform);
			pm = pause.gameObject.AddComponent<PauseManager>();
			pm.resume = W<GuiButton>(pause, 0, 40); pm.restart = W<GuiButton>(pause, 0, 80);
			pm.mainMenu = W<GuiButton>(pause, 0, 120); pm.help = W<GuiButton>(pause, 0, 160); pm.sound = W<GuiButton>(pause, 0, 200);
			pm.quitPopup = quit = W<GuiGroup>(root.transform);
			quit.visible = false;
			popup = quit.gameObject.AddComponent<QuitPopup>();
			popup.yesButton = W<GuiButton>(quit, 200, 40); popup.noButton = W<GuiButton>(quit, 200, 80);
			popup.pauseScreen = pm;
			help = W<GuiGroup>(root.transform);
			HelpHandler hh = help.gameObject.AddComponent<HelpHandler>();
			hh.next = W<GuiButton>(help, 400, 300); hh.prev = W<GuiButton>(help, 200, 300);
			hh.nextLabel = W<GuiLabel>(help, 400, 340); hh.prevLabel = W<GuiLabel>(help, 200, 340);
			hh.pages = new[] { W<GuiGroup>(help), W<GuiGroup>(help) }.Select(p => p.gameObject.AddComponent<Page>()).ToArray();
			helpResume = W<GuiButton>(help, 300, 200);
			helpResume.gameObject.AddComponent<Resume>();
			Host.Frame();
		}

		bool Paused() { return Time.timeScale == 0f && pause.visible && !Hud.instance.gameObject.active; }
		bool Playing() { return Time.timeScale == 1f && !pause.visible && !help.visible && !quit.visible && Hud.instance.gameObject.active; }

		[Fact]
		public void PauseResumeHelpRestartAndQuitDoWhatTheirButtonsSay()
		{
			PauseScene();
			Assert.True(Playing());
			PressPause();
			Assert.True(Options.state == Options.State.Pause && Paused());
			PressPause();
			Assert.True(Options.state == Options.State.Game && Playing());
			Click(pauseButton);
			Assert.True(Paused());
			// Help hides the pause screen but keeps time stopped.
			Click(pm.help);
			Assert.True(Options.state == Options.State.Help && Time.timeScale == 0f && help.visible && !pause.visible);
			Click(helpResume);
			Assert.True(Options.state == Options.State.Game && Playing());
			PressPause();
			Click(pm.resume);
			Assert.True(Playing());
			PressPause();
			// Main menu swaps the pause screen for the quit popup and leaves the state at Pause.
			Click(pm.mainMenu);
			Assert.True(quit.visible && !pause.visible && Options.state == Options.State.Pause);
			Click(popup.noButton);
			Assert.True(!quit.visible && Paused());
			// Restart reloads level 3 and sets time back to 1.
			Click(pm.restart);
			Assert.True(Host.Levels.SequenceEqual(new[] { 3 }) && Time.timeScale == 1f);
			// The loaded level needs its scene built again.
			PauseScene();
			PressPause();
			Click(pm.mainMenu);
			Click(popup.yesButton);
			Assert.True(Host.Levels.SequenceEqual(new[] { 3, 1 }) && Time.timeScale == 1f);
		}

		[Fact]
		public void AStateSetTwiceRaisesNothingAndPauseToHelpRaisesResumeThenShowHelp()
		{
			List<string> raised = new List<string>();
			Options o = new GameObject("Options").AddComponent<Options>();
			o.GamePaused += delegate { raised.Add("paused"); };
			o.GameResumed += delegate { raised.Add("resumed"); };
			o.ShowHelp += delegate { raised.Add("show help"); };
			o.HideHelp += delegate { raised.Add("hide help"); };
			Options.state = Options.State.Game;
			Options.state = Options.State.Pause;
			// Setting the same state again raises nothing.
			Options.state = Options.State.Pause;
			Assert.Equal(new[] { "paused" }, raised);
			// Pause to Help raises resumed, then show help, and time stays stopped.
			Options.state = Options.State.Help;
			Assert.True(raised.SequenceEqual(new[] { "paused", "resumed", "show help" }) && Time.timeScale == 0f);
		}

		SoundEngine Sounds()
		{
			new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
			SoundEngine engine = new GameObject("SoundEngine").AddComponent<SoundEngine>();
			engine.SoundGOs = Enumerable.Range(0, (int)ID.MAX).Select(i => {
				GameObject go = new GameObject(((ID)i).ToString(), typeof(AudioSource));
				go.transform.parent = engine.transform;
				go.GetComponent<AudioSource>().clip = new AudioClip { name = go.name };
				return go;
			}).ToArray();
			Host.Frame();
			return engine;
		}

		static int Played(ID id) { return Host.Sounds.Count(s => s == id.ToString()); }

		GuiToggle SoundToggle()
		{
			Gui();
			GuiToggle t = W<GuiToggle>(root.transform, 600, 0);
			t.gameObject.AddComponent<SoundButton>();
			Host.Frame();
			return t;
		}

		[Fact]
		public void SoundsPlayDelayedAndStopTheIntroHandsOverOnceAndMuteSurvivesScenes()
		{
			new GameObject("MusicManager").AddComponent<MusicManager>();
			SoundEngine engine = Sounds();
			engine.SoundGOs[(int)ID.BGM_INGAME].GetComponent<AudioSource>().loop = true;
			SoundEngine.Play(ID.SFX_TOKEN);
			SoundEngine.PlayAtPosition(ID.SFX_HIT, new Vector3(5, 0, 0));
			Assert.Equal(new Vector3(5, 0, 0), engine.SoundGOs[(int)ID.SFX_HIT].transform.position);
			SoundEngine.Stop(ID.SFX_TOKEN);
			Assert.True(Played(ID.SFX_TOKEN) == 1 && !SoundEngine.IsPlaying(ID.SFX_TOKEN) && SoundEngine.IsPlaying(ID.SFX_HIT));
			SoundEngine.PlayDelayed(ID.SFX_GO, 0.5f);
			Time.timeScale = 0f;
			// Sixty frames at time scale 0 do not count toward the half-second delay; SFX_GO plays
			// only in the frames after time resumes.
			Host.Frames(60);
			Time.timeScale = 1f;
			Host.Frames(29);
			Assert.Equal(0, Played(ID.SFX_GO));
			Host.Frames(2);
			SoundEngine.StopAll();
			Assert.True(Played(ID.SFX_GO) == 1 && engine.SoundGOs.All(go => !go.GetComponent<AudioSource>().isPlaying));

			// The countdown starts the music; the intro clip is a second long.
			MusicManager.instance.PlayMusic();
			Host.Frames(120);
			Assert.True(Played(ID.BGM_INGAME_INTRO) == 1 && Played(ID.BGM_INGAME) == 1 && SoundEngine.IsPlaying(ID.BGM_INGAME));

			// Muting sets the listener volume to 0. After a level load, a new toggle starts
			// toggled and the volume is still 0.
			Click(SoundToggle());
			Assert.Equal(0f, AudioListener.volume);
			Application.LoadLevel(1);
			GuiToggle menuToggle = SoundToggle();
			Assert.True(menuToggle.toggled && AudioListener.volume == 0f);
			Click(menuToggle);
			Assert.Equal(1f, AudioListener.volume);
		}

		[Fact]
		public void ASeventeenthPendingDelayedSoundIsDropped()
		{
			Sounds();
			// Seventeen delayed sounds, one per ID from 0 to 16: sixteen play and the seventeenth,
			// ID 16, never does.
			for (int i = 0; i < 17; i++) SoundEngine.PlayDelayed((ID)i, 0.1f);
			Host.Frames(10);
			Assert.True(Host.Sounds.Count == 16 && Played((ID)16) == 0);
		}

		[Fact]
		public void ThePageBridgeSendsEventsProgressAndScoresAndPassesPageEventsToListeners()
		{
			new GameObject("Backend").AddComponent<NORROVIOBackend>();
			Host.Frame();
			ExternalInterface.Initialize("game");
			List<string> heard = new List<string>();
			ExternalInterface.AddListener((e, data) => heard.Add(e + ":" + data));
			Application.LoadLevel(2);
			// One ExternalInterface remains after the level load.
			Assert.Single(Object.FindObjectsOfType(typeof(ExternalInterface)));

			ExternalInterface.DispatchFlashEvent("start", 1, 2);
			ExternalInterface.LoadProgress(0.5f);
			ExternalInterface.LoadComplete();
			NORROVIOBackend.sendScore(10, 7);
			Assert.Equal(new[] {
				"$.u3dobject.callFlashFunction(game, start([1,2]))", "$.u3dobject.callLoadProgress(game, 0.5)",
				"$.u3dobject.callCompleted(game)", "$.u3dobject.callFlashFunction(game, reciveNewScore([\"10\",\"7\"]))",
				"hideUnity()", "showFlash()" }, Host.Calls.Select(c => c.ToString()));

			// The page sends its events to the receiver by name; listeners went with the level load.
			GameObject page = GameObject.Find("ExternalInterface");
			// Loading the level dropped the listeners added before it, so the first event reaches
			// no one.
			page.SendMessage("OnExternalEvent", "jump(3)");
			Assert.Empty(heard);
			ExternalInterface.AddListener((e, data) => heard.Add(e + ":" + data));
			page.SendMessage("OnExternalEvent", "jump(3)");
			Assert.Equal(new[] { "jump:3" }, heard);
		}

		[Fact]
		public void NothingIsSentWithoutAnIdAndPageEventsTakeTheFirstParenthesesOrReachNoListener()
		{
			// Before Initialize gives an id, nothing is sent to the page.
			ExternalInterface.DispatchFlashEvent("start", 1);
			ExternalInterface.LoadProgress(1f);
			ExternalInterface.LoadComplete();
			Assert.Empty(Host.Calls);

			ExternalInterface.Initialize("game");
			ExternalInterface receiver = GameObject.Find("ExternalInterface").GetComponent<ExternalInterface>();
			// An event with no listener added yet throws nothing.
			receiver.OnExternalEvent("nobody(1)");
			List<string> heard = new List<string>();
			ExternalInterface.AddListener((e, data) => heard.Add(e + ":" + (data ?? "null")));
			ExternalInterface.AddListener((e, data) => heard.Add("second " + e));
			// Data is what sits in the first pair of parentheses: null for "pause()", "1" for
			// "go(1)(2)". Events without a matching pair reach no listener. Every listener hears
			// each event, in the order added.
			foreach (string evt in new[] { "pause()", "go(1)(2)", "broken(1", "broken1)", "plain" })
				receiver.OnExternalEvent(evt);
			Assert.Equal(new[] { "pause:null", "second pause", "go:1", "second go" }, heard);
		}
	}
}
