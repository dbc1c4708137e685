/*
 * Drives the boot splash, the level-select menu, the loader and the race level's set-up through
 * Host's frame loop. The constructor resets Host and the game's static state before each test,
 * then builds a main camera, a SoundEngine with one AudioSource object per SoundID and a GUI root.
 * Widget, OffScreen, Fill and BuildMenu build scene objects the way the scenes would. The tests
 * move the mouse with Hover and Click, advance frames, and read back what Host recorded: drawn
 * items through Shown, sounds played, and levels asked for. GameInfo, PlayerPrefs and placed are
 * static, so every test depends on the constructor's resets running first.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 1-3: splash and boot, the menu, loading and level set-up.
public class BootMenuTests
{
	/// <summary>
	/// The GUI root that every widget of a test hangs under; the constructor sets it.
	/// </summary>
	Transform gui;
	/// <summary>
	/// Counts the widgets placed off the screen, each at x = 1000 times its number. Shown matches
	/// drawn items by x, y and width, so no two widgets may share those. It is static, so the
	/// constructor zeroes it.
	/// </summary>
	static int placed;

	public BootMenuTests()
	{
		Host.Reset();
		Host.ThrowErrors = true;
		GameInfo.ResetUnlocks();
		// The starting values the menu tests assert against: first race, rider 02, amateur, normal
		// mode.
		GameInfo.currentTrack = GameInfo.Unlock.RaceFirstRound;
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
		GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Amateur;
		GameInfo.currentGameMode = GameInfo.GameMode.Normal;
		// A static field, so it is cleared here; otherwise a widget from an earlier test's scene
		// would stay recorded as the last one under the mouse.
		GuiParameters.previousMouseObject = null;
		placed = 0;
		// Tagged so that Camera.main finds it.
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		// One object per SoundID value below MAX, named after its ID, so index (int)id picks that
		// sound's source.
		new GameObject("SoundEngine").AddComponent<SoundEngine>().SoundGOs = Enumerable.Range(0, (int)SoundEngine.SoundID.MAX)
			.Select(i => new GameObject(((SoundEngine.SoundID)i).ToString(), typeof(AudioSource))).ToArray();
		// The root is a plain GuiRoot at the origin with the default 40x20 size and no parent.
		gui = Widget<GuiRoot>("GUI", null).transform;
		gui.gameObject.AddComponent<GuiParameters>();
	}

	/// <summary>
	/// Adds a component of the given type to a new object under parent, with a white, visible rect
	/// at (x, y). Only buttons are mouse-enabled, so groups, labels and textures never take mouse
	/// events away from the buttons. The cast throws if type is not a GuiObject.
	/// </summary>
	static GuiObject Widget(Type type, string name, Transform parent, int x = 0, int y = 0, int w = 40, int h = 20)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		GuiObject o = (GuiObject)go.AddComponent(type);
		o.x = x; o.y = y; o.width = w; o.height = h; o.color = Color.white;
		o.visible = true; o.MouseEnabled = o is GuiButton;
		return o;
	}
	static T Widget<T>(string name, Transform parent, int x = 0, int y = 0, int w = 40, int h = 20) where T : GuiObject => (T)Widget(typeof(T), name, parent, x, y, w, h);
	/// <summary>
	/// The pre-increment places the first off-screen widget at x 1000, the next at 2000, and so on.
	/// </summary>
	static T OffScreen<T>(string name, Transform parent) where T : GuiObject => Widget<T>(name, parent, 1000 * ++placed);

	// What the scene sets: each empty widget field gets a widget under parent (buttons side by side, the rest
	// each at its own x off the screen, for Shown), each empty texture field a texture.
	static void Fill(Component c, Transform parent)
	{
		// Buttons are 40 wide and 45 apart (x 0, 45, 90, …), so none overlaps another and Click's
		// point one pixel inside lands on the right one.
		int buttons = 0;
		// Only public fields still null are filled, so fields a test set beforehand are kept. A
		// field of exactly type GuiButton becomes a button. Any other GuiObject type, including
		// subclasses of GuiButton, goes off screen. A Texture2D field gets a 16x16 texture named
		// after the field, so Shown reports the field's name. Value-type fields are never null and
		// are skipped.
		foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
			if (f.FieldType == typeof(GuiButton)) f.SetValue(c, Widget<GuiButton>(f.Name, parent, 45 * buttons++));
			else if (typeof(GuiObject).IsAssignableFrom(f.FieldType)) f.SetValue(c, Widget(f.FieldType, f.Name, parent, 1000 * ++placed));
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(16, 16) { name = f.Name });
	}
	/// <summary>
	/// Each texture is off screen with its own 8x8 image. When drawn, Shown returns the image's
	/// name, which is non-null even when empty, so counting non-null Shown values counts the
	/// textures drawn.
	/// </summary>
	static GuiTexture[] Textures(int n, Transform parent) => Enumerable.Range(0, n).Select(i => {
		GuiTexture t = OffScreen<GuiTexture>("Texture", parent);
		t.texture = new Texture2D(8, 8);
		return t;
	}).ToArray();

	// What the last frame drew in the widget's place: its text or texture name; null when not drawn.
	static string Shown(GuiObject w) => Host.Drawn.Where(d => d.rect.x == w.finalRect.x && d.rect.y == w.finalRect.y && d.rect.width == w.finalRect.width)
		.Select(d => d.text ?? d.image?.name ?? "").LastOrDefault();

	// The mouse onto the widget (a frame to act, one to show); a click: down one frame, up the next, one to show.
	static void Hover(GuiObject w)
	{
		// GUI y runs down from the top and Input y runs up from the bottom. The +1 and −1 put the
		// pointer one pixel inside the widget's top-left corner.
		Input.SetMouse(w.finalRect.x + 1, Screen.height - w.finalRect.y - 1);
		Host.Frames(2);
	}
	static void Click(GuiObject w)
	{
		Hover(w);
		Input.SetMouseButton(0, true); Host.Frame();
		Input.SetMouseButton(0, false); Host.Frames(2);
	}

	// A component whose Awake or OnEnable reads its fields: the scene sets them before the object wakes.
	static T Woken<T>(string name, Action<T> set) where T : Component
	{
		// Created inactive, so AddComponent does not wake the component. It wakes only when active
		// is set back to true, after set has run.
		GameObject go = new GameObject(name) { active = false };
		T c = go.AddComponent<T>();
		set(c);
		go.active = true;
		return c;
	}

	/// <summary>
	/// The parts of the built menu that tests click or inspect.
	/// </summary>
	class Menu { public MenuHandler handler; public CourseButtonPair[] courses; public CharacterSelectionMaster riders; public BoardSelector[] boards; public StatPoints[] stats; public DifficultyPopup popup; }

	// The menu scene: pages course, rider, board (a time-attack course skips the rider page), next and prev,
	// the start button, the difficulty popup and the hand cursor.
	static Menu BuildMenu(Transform gui)
	{
		Menu m = new Menu();
		GuiGroup menu = Widget<GuiGroup>("Menu", gui);
		m.handler = menu.gameObject.AddComponent<MenuHandler>();
		// The start group holds one button; tests reach it through GetComponentInChildren.
		m.handler.startButton = Widget<GuiGroup>("Start", menu.transform, 500, 330);
		Widget<GuiButton>("StartButton", m.handler.startButton.transform);
		// The difficulty popup starts hidden and shows once the start button is clicked.
		m.handler.difficultyPopup = Widget<GuiGroup>("Difficulty", menu.transform, 200, 280);
		m.handler.difficultyPopup.visible = false;
		m.popup = m.handler.difficultyPopup.gameObject.AddComponent<DifficultyPopup>();
		// Gives the popup its difficulty buttons (proButton, amateurButton and the rest) side by
		// side inside the popup.
		Fill(m.popup, m.popup.transform);
		// The handler's remaining empty fields (next, prev, OverallScore and the rest) go under a
		// Buttons group at (300, 350): buttons side by side, labels off screen.
		Fill(m.handler, Widget<GuiGroup>("Buttons", menu.transform, 300, 350).transform);
		// The page order (courses, riders, boards) is the order of handler.pages, so currentPage 2
		// means the board page.
		Transform[] pages = new[] { "Courses", "Riders", "Boards" }.Select(n => Widget<GuiGroup>(n, menu.transform, 0, 40).transform).ToArray();
		m.handler.pages = pages.Select(p => p.gameObject.AddComponent<Page>()).ToArray();

		// Filled before courses is set; courses is an array, which Fill never touches. Fill only
		// adds the labels, such as tip.
		CourseSelection selection = pages[0].gameObject.AddComponent<CourseSelection>();
		Fill(selection, pages[0]);
		// Three course pairs 220 apart. Track and tips are offset by i from the first course's
		// constants. The tests rely on this for pair 1 showing RACE2_TIP and pair 2 showing
		// RACE3_LOCKED_TIP.
		selection.courses = m.courses = Enumerable.Range(0, 3).Select(i => {
			CourseButtonPair pair = Widget<GuiGroup>("Course", pages[0], 220 * i).gameObject.AddComponent<CourseButtonPair>();
			pair.track = Levels.TRACK_1 + i;
			pair.raceUnlockedTip = StringConsts.RACE1_TIP + i; pair.raceLockedTip = StringConsts.RACE1_LOCKED_TIP + i;
			Fill(pair, pair.transform);
			return pair;
		}).ToArray();

		m.riders = pages[1].gameObject.AddComponent<CharacterSelectionMaster>();
		// The over-and-out textures and style labels are set before Fill, so Fill keeps them and
		// only adds the buttons, such as p1Button.
		m.riders.p1OverAndOut = Textures(2, pages[1]); m.riders.p2OverAndOut = Textures(2, pages[1]);
		m.riders.styleTitle = OffScreen<GuiLabel>("StyleTitle", pages[1]).gameObject.AddComponent<StringSetOnTalrovikGUI>();
		m.riders.styleData = OffScreen<GuiLabel>("StyleData", pages[1]).gameObject.AddComponent<StringSetOnTalrovikGUI>();
		m.riders.player1StyleTitle = StringConsts.PLAYER_1_STYLE_TITLE; m.riders.player2StyleTitle = StringConsts.PLAYER_2_STYLE_TITLE;
		Fill(m.riders, pages[1]);

		BoardSelection boards = pages[2].gameObject.AddComponent<BoardSelection>();
		boards.spaceX = 60;
		// Three stat rows at y 100, 120 and 140, each with five point textures 10 apart.
		boards.statView = m.stats = Enumerable.Range(0, 3).Select(i => {
			StatPoints points = Widget<GuiGroup>("Stat", pages[2], 0, 100 + 20 * i).gameObject.AddComponent<StatPoints>();
			points.guiPoints = Textures(5, points.transform);
			points.spaceX = 10;
			return points;
		}).ToArray();
		// Each board is woken with its fields already set. Its GuiGroup is added inside set so the
		// group exists when the board wakes. Stats is {i, 5 − i, 3}, so board 1 gives {1, 4, 3},
		// the drawn point counts the menu test expects.
		boards.boards = m.boards = Enumerable.Range(0, 6).Select(i => Woken<BoardSelector>("Board", b => {
			b.transform.parent = pages[2];
			b.gameObject.AddComponent<GuiGroup>().visible = true;
			b.board = GameInfo.Boards.Board00 + i; b.name = StringConsts.BOARD1_NAME + i; b.lockTip = StringConsts.LOCKED_BOARD_TIP1;
			b.Stats = new[] { i, 5 - i, 3 };
			Fill(b, b.transform);
		})).ToArray();
		// Filled last, so the statView and boards just set are kept; this adds the labels such as
		// boardName and tipsLabel.
		Fill(boards, pages[2]);

		// The cursor sits on the GUI root and is given the three page groups and a hand texture.
		Cursor cursor = gui.gameObject.AddComponent<Cursor>();
		cursor.GrasadArray = pages.Select(p => p.GetComponent<GuiGroup>()).ToArray();
		cursor.Hand = new Texture2D(16, 16);
		return m;
	}

	[Fact]
	public void SplashLoadsUnlocksTakesTheCheatAndGoesToTheMenuOnceStreamed()
	{
		// Saved, then cleared in memory. RaceSemi being true after the first frame can only come
		// from the saved prefs.
		GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi] = true;
		GameInfo.SaveUnlockPrefs();
		GameInfo.ResetUnlocks();
		new GameObject("IsCytera").AddComponent<IsCytera>();
		SplashMaster splash = new GameObject("Splash").AddComponent<SplashMaster>();
		splash.loadingBar = new Texture2D(100, 10);
		splash.button = Widget<GuiButton>("MenuButton", gui, 300, 200, 80, 30);
		// Half streamed: the loading bar is drawn and no button is.
		Host.StreamProgress = 0.5f;
		Host.Frame();
		Assert.True(GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi]);
		Assert.False(GameInfo.unlock[(int)GameInfo.Unlock.RaceFinal]);
		Assert.Contains(Host.Drawn, d => d.image == splash.loadingBar);
		Assert.DoesNotContain(Host.Drawn, d => d.kind == "Button");
		foreach (char c in "ariel")
		{
			Input.Type(c.ToString());
			Host.Frames(2); // the key let go before the next: the splash counts a held key once
		}
		// After the word is typed, every unlock is set.
		Assert.All(GameInfo.unlock, Assert.True);
		Assert.DoesNotContain("BGM_MUSIC_MAIN_MENU", Host.Sounds);
		// The menu music has not played during the typing; it plays after these further frames.
		Host.Frames(4, 1f);
		Assert.Contains("BGM_MUSIC_MAIN_MENU", Host.Sounds);

		// Fully streamed: the bar goes, but no level is asked for until the button is clicked, and
		// then it is level 1.
		Host.StreamProgress = 1f;
		Host.Frames(2);
		Assert.DoesNotContain(Host.Drawn, d => d.image == splash.loadingBar);
		Assert.Empty(Host.Levels);
		Click(splash.button);
		Assert.Equal(new[] { 1 }, Host.Levels);
	}

	[Fact]
	public void MenuTakesCourseRiderBoardAndDifficultyAndAsksForTheLoader()
	{
		GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi] = true;
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter01; // the last race's rider
		// Best scores per mode and level. The overall score shown is their sum, 300 + 200 = 500.
		// Normal5 is also the score the second course shows once chosen for a normal race.
		PlayerPrefs.SetInt("Normal5", 300);
		PlayerPrefs.SetInt("TimeAttack4", 200);
		Menu m = BuildMenu(gui);
		Host.Frames(2);
		Assert.Equal("500", Shown(m.handler.OverallScore));
		// The first two races are open and show raceIcon; the third is locked.
		Assert.Equal(new[] { "raceIcon", "raceIcon", "raceLockIcon" }, m.courses.Select(c => Shown(c.raceLock)));
		CourseButtonPair bowl = m.courses[1];
		Hover(bowl.raceButton);
		Assert.Equal(Strings.Get(StringConsts.RACE2_TIP), Shown(CourseSelection.instance.tip));
		// The system cursor is hidden while the menu is up.
		Assert.False(Screen.showCursor);
		Click(bowl.raceButton);
		Assert.Equal(GameInfo.Unlock.RaceSemi, GameInfo.currentTrack);
		Assert.Equal("300", Shown(bowl.scoreLabel));
		// Choosing course 1 switches course 0 to its not-selected image.
		Assert.Equal("notSelectedRaceTrack01", Shown(m.courses[0].raceImage));

		Click(m.handler.next);
		Assert.Null(Shown(bowl.scoreLabel));
		Assert.Equal(GameInfo.MainCharacterType.MainCharacter02, GameInfo.currentMainCharacter); // the rider the page shows
		Click(m.riders.p1Button);
		Assert.Equal(GameInfo.MainCharacterType.MainCharacter01, GameInfo.currentMainCharacter);
		Assert.Equal("STYLE: TAKEDOWNS", Shown(m.riders.styleTitle.GetComponent<GuiLabel>()));
		// Next, prev, next: the start button shows only on the board page.
		Click(m.handler.next);
		Click(m.handler.prev);
		Assert.False(m.handler.startButton.visible);
		Click(m.handler.next);
		Assert.True(m.handler.startButton.visible);
		Assert.Equal(GameInfo.Boards.Board00, GameInfo.currentBoard);

		// Choosing board 1 sets the current board and redraws the stat rows from that board's
		// Stats.
		Click(m.boards[1].button);
		Assert.Equal(GameInfo.Boards.Board01, GameInfo.currentBoard);
		Assert.Equal(new[] { 1, 4, 3 }, m.stats.Select(s => s.guiPoints.Count(p => Shown(p) != null)));
		Assert.Equal("BLUE BOARD", Shown(BoardSelection.instance.boardName));
		// Start, then pro: the difficulty is set, the normal race on the second course becomes
		// level 5 for TrackLoader, and level 2, the loader, is asked for.
		Click(m.handler.startButton.GetComponentInChildren<GuiButton>());
		Click(m.popup.proButton);
		Assert.Equal(GameInfo.DifficultyLevel.Pro, GameInfo.currentDifficultyLevel);
		Assert.Equal(GameInfo.GameMode.Normal, GameInfo.currentGameMode);
		Assert.Equal(5, TrackLoader.currentLevel);
		Assert.Equal(new[] { 2 }, Host.Levels);
	}

	[Fact]
	public void LoaderWaitsForTheStreamsThenTheRaceLevelSetsUpTrackBoardAndRider()
	{
		// Four zero corners shared by both quads.
		Vector3[] corners = new Vector3[4];
		TurboBar2 bar = Woken<Quad>("Bar", q => q.vertices = corners).gameObject.AddComponent<TurboBar2>();
		Material[] pictures = { new Material(), new Material() };
		GameObject[] captions = { new GameObject("Caption1"), new GameObject("Caption2") };
		Loader loader = Woken<Loader>("Loader", l => {
			l.levelToLoad = 3; l.bar = bar; l.preloadTexture = pictures; l.charText = captions; l.quad = Woken<Quad>("Picture", q => q.vertices = corners);
		});
		// Exactly one caption is active: the one at the same index as the picture the loader put
		// on its quad.
		Assert.Equal(new[] { Array.IndexOf(pictures, loader.quad.material) }, Enumerable.Range(0, 2).Where(i => captions[i].active));
		// Half streamed: the bar shows 0.5 and nothing loads. Fully streamed: levelToLoad, 3, is
		// asked for.
		Host.StreamProgress = 0.5f;
		Host.Frames(3);
		Assert.Equal(0.5f, bar.value);
		Assert.Empty(Host.Levels);
		Host.StreamProgress = 1f;
		Host.Frames(2);
		Assert.Equal(new[] { 3 }, Host.Levels);

		// the race base level, after a menu that chose track 2, board 3, rider 1 and amateur time attack
		TrackLoader.currentLevel = 5;
		GameInfo.currentBoard = GameInfo.Boards.Board02;
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter01;
		GameInfo.currentGameMode = GameInfo.GameMode.TimeAttack;
		GameObject player = new GameObject("Player", typeof(SpeedStats), typeof(MeshRenderer)) { tag = "MainCharacter" };
		player.renderer.material = new Material();
		SpeedStats speed = player.GetComponent<SpeedStats>();
		speed.speedIncrease = 4;
		// Six BoardStats in shuffled order. With Board02 chosen, the player gets MaxSpeed 22,
		// turnMultiplier 2 and texture offset (2, 0) whatever the components' order. Accel −1
		// leaves speedIncrease at its 4.
		foreach (int id in new[] { 3, 1, 5, 0, 2, 4 })
		{
			BoardStats stats = player.AddComponent<BoardStats>();
			stats.BoardID = (GameInfo.Boards)id; stats.MaxSpeed = 20 + id; stats.Accel = -1; stats.turnMultiplier = id; stats.textureOffset = new Vector2(id, 0);
		}
		BoardApplier applier = player.AddComponent<BoardApplier>();
		applier.speedStats = speed; applier.boardGO = player;
		Material skin1 = new Material();
		// Rider 01 is chosen, so the rider's renderer gets player1Skin.
		Renderer rider = Woken<SwapCharacterMaterial>("Rider", s => { s.gameObject.AddComponent<MeshRenderer>(); s.player1Skin = skin1; }).renderer;
		Woken<PlayerSpawnPoint>("Spawn", s => s.transform.position = new Vector3(1, 2, 3));
		// The AI riders are woken now and end up inactive; the track objects start inactive and
		// turn on two frames later.
		GameObject ai = Woken<TurnAI>("AIRiders", t => { }).gameObject, proFlag = new GameObject("ProFlag"), trackObjects = new GameObject("TrackObjects") { active = false };
		// The null entry shows a null in deletables is passed over.
		Woken<ObjectDeleteByDifficulty>("ProOnly", d => d.deletables = new[] { proFlag, null });
		Material[] skies = { new Material(), new Material(), new Material() };
		// TrackLoader wakes last, with every other object of the level in place. The assertions
		// just after it show its work already done: level 5 loaded additively, plus the second
		// skybox and fog colour.
		Woken<TrackLoader>("TrackLoader", t => {
			t.ObjectsToStart = new[] { trackObjects }; t.skybox = skies; t.fogColor = new[] { Color.red, Color.green, Color.blue }; t.ambient = Color.white;
		});
		// BoardRandomApplier picks one of six texture offsets, the multiples of 1/6, and sets the
		// scale to (1, 2).
		GameObject enemyBoard = new GameObject("EnemyBoard", typeof(MeshRenderer), typeof(BoardRandomApplier));
		enemyBoard.renderer.material = new Material();

		Assert.Equal(new[] { 5 }, Host.AdditiveLevels);
		Assert.Same(skies[1], RenderSettings.skybox);
		Assert.Equal(new[] { Color.green, Color.white }, new[] { RenderSettings.fogColor, RenderSettings.ambientLight });
		Assert.Equal(new Vector3(1, 2, 3), player.transform.position);
		Assert.Same(skin1, rider.sharedMaterial);
		Assert.False(ai.active);
		Assert.False(trackObjects.active);
		// After two frames the track objects are active, the TrackLoader has destroyed itself, and
		// the pro-only flag is gone in an amateur race.
		Host.Frames(2);
		Assert.True(trackObjects.active);
		Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(TrackLoader)));
		// Unity's == reports a destroyed object as null, which Assert.Null would not.
		Assert.True(proFlag == null);
		Assert.Equal(new[] { 22f, 4f, 2f }, new[] { speed.maxSpeed, speed.speedIncrease, GameInfo.turnMultiplier });
		Assert.Equal(new Vector2(2, 0), player.renderer.sharedMaterial.mainTextureOffset);
		Assert.Contains(enemyBoard.renderer.sharedMaterial.mainTextureOffset.x, new[] { 0f, 0.16666f, 0.33333f, 0.5f, 0.66666f, 0.83333f });
		Assert.Equal(new Vector2(1, 2), enemyBoard.renderer.sharedMaterial.mainTextureScale);
	}

	[Fact]
	public void FinishUnlocksTheNextRoundsAndBoardsOnceAndSavesThem()
	{
		// Place 0 opens the next race and the course's time attack, while place 1 opens only the
		// time attack. Each time attack opens a board.
		var table = new (GameInfo.Unlock track, int place, GameInfo.Unlock[] opened)[] {
			(GameInfo.Unlock.RaceFirstRound, 1, new[] { GameInfo.Unlock.TimeAttackFirstRound }),
			(GameInfo.Unlock.RaceFirstRound, 0, new[] { GameInfo.Unlock.RaceSemi, GameInfo.Unlock.TimeAttackFirstRound }),
			(GameInfo.Unlock.RaceSemi, 0, new[] { GameInfo.Unlock.RaceFinal, GameInfo.Unlock.TimeAttackSemi }),
			(GameInfo.Unlock.RaceFinal, 0, new[] { GameInfo.Unlock.TimeAttackFinal }),
			(GameInfo.Unlock.TimeAttackFirstRound, 0, new[] { GameInfo.Unlock.Board4 }),
			(GameInfo.Unlock.TimeAttackSemi, 0, new[] { GameInfo.Unlock.Board5 }),
			(GameInfo.Unlock.TimeAttackFinal, 0, new[] { GameInfo.Unlock.Board6 }),
		};
		foreach (var row in table)
		{
			GameInfo.ResetUnlocks();
			GameInfo.currentTrack = row.track;
			// A fresh unlock set per row. The first Finish lists and saves exactly the row's
			// unlocks, as "Unlock <name>" = 1. The second Finish finds them open already and lists
			// nothing.
			GameInfo.Finish(row.place);
			Assert.Equal(row.opened, GameInfo.lastUnlocked.Take(GameInfo.lastUnlockedCount));
			Assert.All(row.opened, u => Assert.Equal(1, PlayerPrefs.GetInt("Unlock " + u)));
			GameInfo.Finish(row.place);
			Assert.Equal(0, GameInfo.lastUnlockedCount);
		}
	}

	[Fact]
	public void AMissingUnlockKeyOrClearDataGivesTheDefaults()
	{
		// The defaults the constructor's ResetUnlocks left.
		bool[] defaults = (bool[])GameInfo.unlock.Clone();
		string file = PlayerPrefs.Path = Path.GetTempFileName();
		GameInfo.UnlockAll();
		GameInfo.SaveUnlockPrefs();
		// With one unlock key missing from the saved file, Start falls back to the defaults for
		// every unlock, not only the missing one.
		File.WriteAllLines(file, File.ReadAllLines(file).Where(l => !l.StartsWith("Unlock Board6=")));
		PlayerPrefs.Path = file;
		GameInfo.Start();
		Assert.Equal(defaults, GameInfo.unlock);

		GameInfo.UnlockAll();
		GameInfo.SaveUnlockPrefs();
		new GameObject("IsCytera").AddComponent<IsCytera>();
		SplashMaster splash = new GameObject("Splash").AddComponent<SplashMaster>();
		splash.button = Widget<GuiButton>("MenuButton", gui);
		// With ClearData set, one splash frame wipes the saved unlocks, so a fresh Start reads the
		// defaults.
		splash.ClearData = true;
		Host.Frame();
		GameInfo.UnlockAll();
		PlayerPrefs.Path = file;
		GameInfo.Start();
		Assert.Equal(defaults, GameInfo.unlock);
		File.Delete(file);
	}

	[Fact]
	public void LockedCoursesAndBoardsCannotBeChosenAndTimeAttackSkipsTheRiderPage()
	{
		// Only the first time attack is opened beyond the defaults.
		GameInfo.unlock[(int)GameInfo.Unlock.TimeAttackFirstRound] = true;
		Menu m = BuildMenu(gui);
		Host.Frames(2);
		Hover(m.courses[2].raceButton);
		Assert.Equal(Strings.Get(StringConsts.RACE3_LOCKED_TIP), Shown(CourseSelection.instance.tip));
		// Clicking the locked third race and the locked second time attack leaves the track
		// unchanged.
		Click(m.courses[2].raceButton);
		Click(m.courses[1].tAttackButton);
		Assert.Equal(GameInfo.Unlock.RaceFirstRound, GameInfo.currentTrack);
		Assert.Equal("selectedRaceTrack01", Shown(m.courses[0].raceImage));

		// A time-attack course makes next jump straight from the course page to the board page.
		Click(m.courses[0].tAttackButton);
		Click(m.handler.next);
		Assert.Equal(2, m.handler.currentPage);
		Assert.True(m.handler.startButton.visible);
		// Boards 3 to 5 are locked until their time attacks are won.
		Assert.Equal(new[] { false, false, false, true, true, true }, m.boards.Select(b => b.lockImg.visible));
		Hover(m.boards[4].button);
		Assert.Equal(Strings.Get(StringConsts.LOCKED_BOARD_TIP1), Shown(BoardSelection.instance.tipsLabel));
		// A locked board cannot be chosen; the current board stays Board00.
		Click(m.boards[4].button);
		Assert.Equal(GameInfo.Boards.Board00, GameInfo.currentBoard);
		Click(m.handler.startButton.GetComponentInChildren<GuiButton>());
		// Amateur time attack on the first course becomes level 4.
		Click(m.popup.amateurButton);
		Assert.Equal(new object[] { GameInfo.GameMode.TimeAttack, 4 }, new object[] { GameInfo.currentGameMode, TrackLoader.currentLevel });
	}
}
