using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 1-3: splash and boot, the menu, loading and level set-up.
public class BootMenuTests
{
	Transform gui;
	static int placed;

	public BootMenuTests()
	{
		Host.Reset();
		Host.ThrowErrors = true;
		GameInfo.ResetUnlocks();
		GameInfo.currentTrack = GameInfo.Unlock.RaceFirstRound;
		GameInfo.currentBoard = GameInfo.Boards.Board05;
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02;
		GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Amateur;
		GameInfo.currentGameMode = GameInfo.GameMode.Normal;
		GameInfo.lastUnlockedCount = 0;
		TrackLoader.currentLevel = 4;
		GuiParameters.previousMouseObject = null;
		placed = 0;
		new GameObject("Camera", typeof(Camera)).tag = "MainCamera";
		GameObject sounds = new GameObject("SoundEngine");
		sounds.AddComponent<SoundEngine>().SoundGOs = Enumerable.Range(0, (int)SoundEngine.SoundID.MAX)
			.Select(i => new GameObject(((SoundEngine.SoundID)i).ToString(), typeof(AudioSource))).ToArray();
		GameObject root = new GameObject("GUI");
		GuiRoot r = root.AddComponent<GuiRoot>();
		r.visible = true; r.color = Color.white;
		root.AddComponent<GuiParameters>();
		gui = root.transform;
	}

	static T Widget<T>(string name, Transform parent, int x = 0, int y = 0, int w = 40, int h = 20) where T : GuiObject
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		T o = go.AddComponent<T>();
		o.x = x; o.y = y; o.width = w; o.height = h;
		o.color = Color.white;
		o.visible = true;
		o.MouseEnabled = o is GuiButton;
		return o;
	}

	// The mouse over the widget one frame, the button down the next, up the one after; then a frame to show.
	static void Click(GuiObject w)
	{
		Input.SetMouse(w.finalRect.x + w.finalRect.width / 2, Screen.height - (w.finalRect.y + w.finalRect.height / 2));
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frames(2);
	}


	static GuiObject Widget(Type type, string name, Transform parent, int x = 0, int y = 0, int w = 40, int h = 20)
	{
		return (GuiObject)typeof(BootMenuTests).GetMethods(BindingFlags.NonPublic | BindingFlags.Static).First(m => m.IsGenericMethod).MakeGenericMethod(type).Invoke(null, new object[] { name, parent, x, y, w, h });
	}

	// What the scene sets: every empty widget field gets its own widget under parent (buttons side by side,
	// the rest each at its own x off the screen, so Shown finds it), every empty texture field a texture.
	static void Fill(Component c, Transform parent)
	{
		int buttons = 0;
		foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
			if (f.FieldType == typeof(GuiButton)) f.SetValue(c, Widget<GuiButton>(f.Name, parent, 45 * buttons++));
			else if (typeof(GuiObject).IsAssignableFrom(f.FieldType)) f.SetValue(c, Widget(f.FieldType, f.Name, parent, 1000 * ++placed));
			else if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(16, 16) { name = f.Name });
	}

	static GuiTexture[] Textures(int n, Transform parent)
	{
		return Enumerable.Range(0, n).Select(i => Widget<GuiTexture>("Point" + i, parent, 1000 * ++placed)).ToArray();
	}

	static StringSetOnTalrovikGUI TextOf(string name, Transform parent)
	{
		return Widget<GuiLabel>(name, parent, 1000 * ++placed).gameObject.AddComponent<StringSetOnTalrovikGUI>();
	}

	class Menu
	{
		public MenuHandler handler;
		public CourseButtonPair[] courses;
		public CharacterSelectionMaster riders;
		public BoardSelector[] boards;
		public StatPoints[] stats;
		public DifficultyPopup popup;
	}

	// The menu scene: pages course -> rider -> board (a time-attack course skips the rider page), next/prev,
	// the start button and the difficulty popup.
	static Menu BuildMenu(Transform gui)
	{
		Menu m = new Menu();
		GuiGroup menuGroup = Widget<GuiGroup>("Menu", gui, 0, 0, 688, 375);
		m.handler = menuGroup.gameObject.AddComponent<MenuHandler>();
		GuiGroup start = Widget<GuiGroup>("Start", menuGroup.transform, 500, 330, 60, 30);
		Widget<GuiButton>("StartButton", start.transform);
		m.handler.startButton = start;
		GuiGroup popupGroup = Widget<GuiGroup>("Difficulty", menuGroup.transform, 200, 280, 300, 40);
		popupGroup.visible = false;
		m.handler.difficultyPopup = popupGroup;
		m.popup = popupGroup.gameObject.AddComponent<DifficultyPopup>();
		Fill(m.popup, popupGroup.transform);
		GuiGroup buttons = Widget<GuiGroup>("Buttons", menuGroup.transform, 300, 350, 100, 20);
		Fill(m.handler, buttons.transform);
		Transform[] pages = new[] { "Courses", "Riders", "Boards" }.Select(n => Widget<GuiGroup>(n, menuGroup.transform, 0, 40, 688, 200).transform).ToArray();
		m.handler.pages = pages.Select(p => p.gameObject.AddComponent<Page>()).ToArray();

		CourseSelection selection = pages[0].gameObject.AddComponent<CourseSelection>();
		Fill(selection, pages[0]);
		m.courses = Enumerable.Range(0, 3).Select(i => {
			CourseButtonPair pair = Widget<GuiGroup>("Course" + i, pages[0], 220 * i, 0, 200, 200).gameObject.AddComponent<CourseButtonPair>();
			pair.track = Levels.TRACK_1 + i;
			pair.raceUnlockedTip = StringConsts.RACE1_TIP + i;
			pair.raceLockedTip = StringConsts.RACE1_LOCKED_TIP + i;
			pair.tAttackUnlockedTip = StringConsts.TIME_ATTACK1_TIP + i;
			pair.tAttackLockedTip = StringConsts.TIME_ATTACK1_LOCKED_TIP + i;
			Fill(pair, pair.transform);
			return pair;
		}).ToArray();
		selection.courses = m.courses;

		m.riders = pages[1].gameObject.AddComponent<CharacterSelectionMaster>();
		m.riders.p1OverAndOut = Textures(2, pages[1]);
		m.riders.p2OverAndOut = Textures(2, pages[1]);
		m.riders.styleTitle = TextOf("StyleTitle", pages[1]);
		m.riders.styleData = TextOf("StyleData", pages[1]);
		m.riders.player1StyleTitle = StringConsts.PLAYER_1_STYLE_TITLE;
		m.riders.player2StyleTitle = StringConsts.PLAYER_2_STYLE_TITLE;
		m.riders.player1StyleData = StringConsts.PLAYER_1_STYLE_DATA;
		m.riders.player2StyleData = StringConsts.PLAYER_2_STYLE_DATA;
		Fill(m.riders, pages[1]);

		BoardSelection boardSelection = pages[2].gameObject.AddComponent<BoardSelection>();
		boardSelection.spaceX = 60;
		m.stats = Enumerable.Range(0, 3).Select(i => {
			StatPoints points = Widget<GuiGroup>("Stat" + i, pages[2], 0, 100 + 20 * i, 100, 20).gameObject.AddComponent<StatPoints>();
			points.guiPoints = Textures(5, points.transform);
			points.spaceX = 10;
			return points;
		}).ToArray();
		boardSelection.statView = m.stats;
		m.boards = Enumerable.Range(0, 6).Select(i => {
			GameObject go = new GameObject("Board" + i);
			go.active = false;
			go.transform.parent = pages[2];
			GuiGroup g = go.AddComponent<GuiGroup>();
			g.width = 50; g.height = 20; g.visible = true; g.color = Color.white;
			BoardSelector board = go.AddComponent<BoardSelector>();
			board.board = GameInfo.Boards.Board00 + i;
			board.name = StringConsts.BOARD1_NAME + i;
			board.description = StringConsts.BOARD1_STYLE + i;
			board.lockTip = StringConsts.LOCKED_BOARD_TIP1;
			board.Stats = new[] { i, 5 - i, 3 };
			Fill(board, go.transform);
			go.active = true;
			return board;
		}).ToArray();
		boardSelection.boards = m.boards;
		Fill(boardSelection, pages[2]);

		Cursor cursor = gui.gameObject.AddComponent<Cursor>();
		cursor.GrasadArray = pages.Select(p => p.GetComponent<GuiGroup>()).ToArray();
		cursor.Hand = new Texture2D(16, 16) { name = "Hand" };
		return m;
	}

	// What the last frame drew at the widget's place: its text or texture name, null when not drawn.
	static string Shown(GuiObject w)
	{
		return Host.Drawn.Where(d => d.rect.x == w.finalRect.x && d.rect.y == w.finalRect.y).Select(d => d.text ?? d.image?.name ?? "").LastOrDefault();
	}

	[Fact]
	public void SplashLoadsUnlocksTakesTheCheatAndGoesToTheMenuOnceStreamed()
	{
		GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi] = true;
		GameInfo.SaveUnlockPrefs();
		GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi] = false;
		new GameObject("IsCytera").AddComponent<IsCytera>();
		SplashMaster splash = new GameObject("Splash").AddComponent<SplashMaster>();
		splash.loadingBar = new Texture2D(100, 10) { name = "Bar" };
		splash.button = Widget<GuiButton>("MenuButton", gui, 300, 200, 80, 30);
		Host.StreamProgress = 0.5f;

		Host.Frame();
		Assert.True(GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi]);
		Assert.False(GameInfo.unlock[(int)GameInfo.Unlock.RaceFinal]);
		Assert.Contains(Host.Drawn, d => d.kind == "Texture" && d.image == splash.loadingBar);
		Assert.DoesNotContain(Host.Drawn, d => d.kind == "Button");
		foreach (char c in "ariel")
		{
			Input.Type(c.ToString());
			Host.Frame();
			Host.Frame();
		}
		Assert.All(GameInfo.unlock, Assert.True);
		Assert.DoesNotContain("BGM_MUSIC_MAIN_MENU", Host.Sounds);
		Host.Frames(4, 1f);
		Assert.Contains("BGM_MUSIC_MAIN_MENU", Host.Sounds);

		Host.StreamProgress = 1f;
		Host.Frames(2);
		Assert.DoesNotContain(Host.Drawn, d => d.kind == "Texture" && d.image == splash.loadingBar);
		Assert.Empty(Host.Levels);
		Click(splash.button);
		Assert.Equal(new[] { 1 }, Host.Levels);
	}

	[Fact]
	public void MenuTakesCourseRiderBoardAndDifficultyAndAsksForTheLoader()
	{
		GameInfo.unlock[(int)GameInfo.Unlock.RaceSemi] = true;
		PlayerPrefs.SetInt("Normal5", 300);
		PlayerPrefs.SetInt("TimeAttack4", 200);
		Menu m = BuildMenu(gui);
		Host.Frames(2);
		Assert.Equal("500", Shown(m.handler.OverallScore));
		Assert.Equal("raceIcon", Shown(m.courses[1].raceLock));
		Assert.Equal("raceLockIcon", Shown(m.courses[2].raceLock));
		Assert.Equal("selectedRaceTrack01", Shown(m.courses[0].raceImage));

		CourseButtonPair bowl = m.courses[1];
		Click(bowl.raceButton);
		Assert.Equal(GameInfo.Unlock.RaceSemi, GameInfo.currentTrack);
		Assert.Equal("300", Shown(bowl.scoreLabel));
		Assert.Equal("notSelectedRaceTrack01", Shown(m.courses[0].raceImage));
		Input.SetMouse(400, 10);
		Host.Frame();
		Input.SetMouse(bowl.raceButton.finalRect.x + 1, Screen.height - bowl.raceButton.finalRect.y - 1);
		Host.Frame();
		Assert.Equal(Strings.Get(StringConsts.RACE2_TIP), Shown(CourseSelection.instance.tip));
		Assert.False(Screen.showCursor);

		Click(m.handler.next);
		foreach (var d in Host.Drawn) Console.WriteLine("DRAWN " + d + " " + m.handler.currentPage);
		Assert.Null(Shown(bowl.raceButton));
		Click(m.riders.p1Button);
		Assert.Equal(GameInfo.MainCharacterType.MainCharacter01, GameInfo.currentMainCharacter);
		Assert.Equal("STYLE: TAKEDOWNS", Shown(m.riders.styleTitle.GetComponent<GuiLabel>()));
		Click(m.handler.next);
		Click(m.handler.prev);
		Assert.False(m.handler.startButton.visible);
		Click(m.handler.next);
		Assert.True(m.handler.startButton.visible);
		Assert.Equal(GameInfo.Boards.Board00, GameInfo.currentBoard);

		Click(m.boards[1].button);
		Assert.Equal(GameInfo.Boards.Board01, GameInfo.currentBoard);
		Assert.Equal(new[] { 1, 4, 3 }, m.stats.Select(s => s.guiPoints.Count(p => Shown(p) != null)));
		Assert.Equal("BLUE BOARD", Shown(BoardSelection.instance.boardName));
		Click(m.handler.startButton.GetComponentInChildren<GuiButton>());
		Assert.True(m.handler.difficultyPopup.visible);
		Click(m.popup.proButton);
		Assert.Equal(GameInfo.DifficultyLevel.Pro, GameInfo.currentDifficultyLevel);
		Assert.Equal(GameInfo.GameMode.Normal, GameInfo.currentGameMode);
		Assert.Equal(5, TrackLoader.currentLevel);
		Assert.Equal(new[] { 2 }, Host.Levels);
	}
}
