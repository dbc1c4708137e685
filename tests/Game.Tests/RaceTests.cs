using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 4 and 7-11: the race from the help screen and the countdown to the results screen.
public class RaceTests
{
	GameObject gui;
	PlayerStateMaster player;
	EnemyStateMaster[] enemies = new EnemyStateMaster[3];
	Collider rider;
	Hud hud; HudFeedbackManager feedback; Score score; TimeCount clock; FinalResultsFields results; FinishLineTrigger finish;
	MeshRenderer shadow; TrailRenderer trail;

	public RaceTests()
	{
		Host.Reset();
		Host.ThrowErrors = true;
		// The game's static state as a fresh session has it.
		GameInfo.currentGameMode = GameInfo.GameMode.Normal; GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Amateur;
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter02; GameInfo.currentTrack = GameInfo.Unlock.RaceFirstRound;
		GameInfo.ResetUnlocks();
		TrackLoader.currentLevel = 4;
		WrongSideTrigger.raceOver = false;
		typeof(Options).GetField("_state", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Options.State.Game);
		typeof(HelpHandler).GetField("helpShown", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
	}

	// A component on its own object, woken after the fields the scene sets (GUI objects shown).
	static T Add<T>(GameObject parent, string name, System.Action<T> scene = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent != null) go.transform.parent = parent.transform;
		T c = go.AddComponent<T>();
		if (c is GuiObject) { (c as GuiObject).visible = true; (c as GuiObject).width = 100; (c as GuiObject).height = 20; }
		if (c is GuiLabel) { (c as GuiLabel).GUIStyle = new GUIStyle(); (c as GuiLabel).text = name; }
		if (scene != null) scene(c);
		go.active = true;
		return c;
	}

	// Every field of type T of owner gets its own object under parent, named after the field.
	static void Fill<T>(Component owner, GameObject parent) where T : Component
	{
		foreach (FieldInfo f in owner.GetType().GetFields().Where(f => f.FieldType == typeof(T)))
			f.SetValue(owner, Add<T>(parent, f.Name));
	}

	static bool Shown(string text) { return Host.Drawn.Any(d => d.text == text); }

	static void Click(GuiObject button)
	{
		Input.SetMouse(button.finalRect.x + 1, Screen.height - button.finalRect.y - 1);
		Host.Frame();
		Input.SetMouseButton(0, true);
		Host.Frame();
	}

	// The physics engine's part: the player rider meets a trigger.
	void Pass(Component trigger, string message = "OnTriggerEnter", int frames = 1)
	{
		Host.SendPhysics(trigger.gameObject, message, rider);
		Host.Frames(frames);
	}

	// A message the HUD shows: its first child holds what is shown while the message runs.
	T Message<T>(string name) where T : ShowMessage
	{
		T message = Add<GuiGroup>(gui, name).gameObject.AddComponent<T>();
		message.timeforAppear = message.timeforStay = 0.1f;
		Add<GuiGroup>(message.gameObject, "Content");
		return message;
	}

	// A rider as the race level holds it: a rig with the two shove hands, controller, stats, animations
	// and the action list; a computer rider follows the rail.
	static T Rider<T>(string name, float x, float z, bool riding, PositionManager.PlayerID id) where T : PlayerStateMaster
	{
		bool enemy = typeof(T) == typeof(EnemyStateMaster);
		return Add<T>(null, name, r => {
			r.tag = enemy ? "Enemy" : "MainCharacter"; r.gameObject.layer = enemy ? 9 : 8; r.transform.position = new Vector3(x, 0, z);
			foreach (string hand in new[] { "player_lf_index_a_jnt", "player_rt_index_a_jnt" }) new GameObject(hand).transform.parent = r.transform;
			r.controller = r.gameObject.AddComponent<CharacterController>();
			r.gameObject.AddComponent<SpeedStats>().maxSpeed = 20;
			Animation animation = r.gameObject.AddComponent<Animation>();
			r.gameObject.AddComponent<ActionMatcher>().avatarAnimation = animation;
			r.gameObject.AddComponent<Avatar>().actionListPath = "ActionLists/Player";
			foreach (Action a in ActionListBuilder.LoadActionList("ActionLists/Player")) animation.AddClip(new AnimationClip { name = a.animName }, a.animName);
			r.startRiding = riding;
			Morph morph = r.gameObject.AddComponent<Morph>();
			morph.modelRoot = morph.initialModelRoot = r.gameObject;
			morph.bonesForShakingGO = new GameObject[0];
			if (enemy) { PathFollower2 path = r.gameObject.AddComponent<PathFollower2>(); path.ID = id; path.maxRotation = 90; }
		});
	}

	// The race base level with its track: camera, sound, rail, riders (the player 2nd on the rail unless
	// placed), the managers, the HUD with its messages and the results screen.
	void Race(bool riding = true, float playerZ = 15, bool cytera = false, StringConsts[] ordinals = null, int rivals = 3)
	{
		Add<Camera>(null, "Main Camera").tag = "MainCamera";
		Camera.main.gameObject.AddComponent<GlowEffect>();
		Add<SoundEngine>(null, "SoundEngine", e => e.SoundGOs = Enumerable.Range(0, (int)SoundEngine.SoundID.MAX)
			.Select(i => Add<AudioSource>(null, ((SoundEngine.SoundID)i).ToString(), a => a.clip = new AudioClip { name = a.name }).gameObject).ToArray());
		Add<Options>(null, "Options");
		Add<IsCytera>(null, "IsCytera", c => c.isCytera = cytera);
		Add<NORROVIOBackend>(null, "NORROVIOBackend");
		Add<WayPointGenerator>(null, "Rail", r => { r.tag = "Rail"; r.waypoints = Enumerable.Range(0, 10)
			.Select(i => Add<WayPoint>(null, "WayPoint" + i, w => w.transform.position = new Vector3(0, 0, 10 * i))).ToArray(); });
		RidingTests.Track();
		Add<PositionManager>(null, "Managers");
		player = Rider<PlayerStateMaster>("Player_V3", 0, playerZ, riding, PositionManager.PlayerID.MainCharacter);
		rider = player.controller;
		enemies[0] = Rider<EnemyStateMaster>("Enemy02_V3", 1, 25, riding, PositionManager.PlayerID.Player2);
		enemies[1] = Rider<EnemyStateMaster>("Enemy03_V3", 1, 12, riding, PositionManager.PlayerID.Player3);
		if (rivals > 2) enemies[2] = Rider<EnemyStateMaster>("Enemy04_V3", -1, -5, riding, PositionManager.PlayerID.Player4);
		score = Add<Score>(null, "Score", s => {
			s.flagBase = 100; s.takedownBase = 50; s.flagLostBase = 20; s.dificultyMultipliers = new[] { 1f, 2f };
			s.positionFlagMultipliers = s.positionCoinMultipliers = new[] { 2f, 1.5f, 1f, 0.5f };
			s.finishingPlaceBase = new[] { 1000, 500, 250, 0 };
		});
		clock = Add<TimeCount>(null, "TimeCount", t => t.levelTimeAmateur = 10);
		Add<Ordinals>(null, "Ordinals", o => o.ordinals = ordinals ?? new[] { StringConsts.ORDINAL_1, StringConsts.ORDINAL_2, StringConsts.ORDINAL_3, StringConsts.ORDINAL_4 });
		finish = Add<FinishLineTrigger>(null, "FinishLine");
		shadow = Add<MeshRenderer>(null, "Shadow", r => r.gameObject.AddComponent<ShadowRenderer>().psm = player);
		trail = Add<TrailRenderer>(null, "Trail", r => r.gameObject.AddComponent<TrailFx>().psm = player);
		Add<CarvingRenderer>(null, "Carving", c => { c.gameObject.AddComponent<MeshRenderer>(); c.psm = player; c.trackMaterials = new[] { new Material(), new Material(), new Material() }; });
		Add<FakeHud>(null, "FakeHud", f => f.fakeHud = new Texture2D());
		gui = Add<GuiRoot>(null, "GUI").gameObject;
		gui.AddComponent<GuiParameters>();
		hud = Add<GuiGroup>(gui, "HUD").gameObject.AddComponent<Hud>();
		hud.flagTexture = new Texture2D { name = "flag" }; hud.missedFlagTexture = new Texture2D { name = "missedFlag" };
		hud.flags = Enumerable.Range(0, 7).Select(i => Add<GuiTexture>(hud.gameObject, "Flag", f => f.texture = hud.flagTexture)).ToArray();
		Fill<GuiLabel>(hud, hud.gameObject);
		Fill<GuiTexture>(hud, hud.gameObject);
		(hud.HUDApproachArrow = hud.GUITextAproachArrow.gameObject.AddComponent<ApproachArrow>()).farDistance = 50;
		hud.HUDTurbo = Add<Quad>(hud.gameObject, "Turbo", q => q.vertices = new Vector3[4]).gameObject.AddComponent<TurboBar2>();
		hud.HUDTurboFull = Add<Quad>(hud.gameObject, "TurboFull", q => q.vertices = new Vector3[4]).gameObject.AddComponent<TurboBar2>();
		Fill<GuiTexture>(hud.gameObject.AddComponent<BalanceArrows>(), hud.gameObject);
		feedback = Add<HudFeedbackManager>(null, "HudFeedback");
		feedback.takedownMessage = Message<ShowMessage>("Takedown"); feedback.disqualifiedMessage = Message<ShowMessage>("Disqualified");
		feedback.timeOutMessage = Message<ShowMessage>("TimeOut"); feedback.unlockMessage = Message<ShowUnlock>("Unlock");
		Fill<GuiLabel>(feedback.unlockMessage, feedback.unlockMessage.transform.GetChild(0).gameObject);
		CheckpointMaster checkpoint = Add<CheckpointMaster>(null, "CheckpointMaster");
		checkpoint.label = Add<GuiGroup>(gui, "CheckpointLabel").gameObject; checkpoint.score = Add<GuiGroup>(gui, "CheckpointScore").gameObject;
		Fill<GuiLabel>(checkpoint, checkpoint.score);
		results = Add<GuiGroup>(gui, "FinalResults").gameObject.AddComponent<FinalResultsFields>();
		Fill<GuiLabel>(results, results.gameObject);
		results.nextButton = Add<GuiButton>(results.gameObject, "Next", b => { b.MouseEnabled = true; b.y = 300; b.gameObject.AddComponent<ResultsNext>(); });
		results.restartButton = Add<GuiButton>(results.gameObject, "Restart", b => { b.MouseEnabled = true; b.x = b.y = 300; b.gameObject.AddComponent<ResultsRestart>(); });
		Host.Frames(10);
	}

	[Fact]
	public void HidingTheHelpStartsTheCountdownAndAfterGoEveryRiderRides()
	{
		Race(riding: false);
		GameObject help = Add<GuiGroup>(gui, "Help").gameObject;
		HelpHandler helpHandler = help.AddComponent<HelpHandler>();
		Fill<GuiButton>(helpHandler, help); Fill<GuiLabel>(helpHandler, help);
		helpHandler.pages = new[] { Add<Page>(help, "Page1"), Add<Page>(help, "Page2") };
		Add<MusicManager>(null, "MusicManager");
		CountdownManager countdown = Add<CountdownManager>(null, "Countdown", c => c.sm = new PlayerStateMaster[] { player, null, null, null });
		ShowMessage[] messages = { countdown.getReady = Message<ShowMessage>("GetReady"), countdown.msg3 = Message<ShowMessage>("3"),
			countdown.msg2 = Message<ShowMessage>("2"), countdown.msg1 = Message<ShowMessage>("1"), countdown.go = Message<ShowMessage>("Go") };
		CameraManager cameras = Add<CameraManager>(null, "CameraManager", c => { c.speedEffect = new GameObject("SpeedEffect"); c.countdownManager = countdown; });
		Fill<CameraAttributes>(cameras, Camera.main.gameObject);
		cameras.CameraStart.transform.localPosition = new Vector3(0, 5, -20); cameras.startSmoothPos = 0.1f;
		PlayerStateMaster[] riders = enemies.Append(player).ToArray();
		// The first race opens the help with game time stopped; the riders wait.
		Host.Frames(10);
		Assert.True(Options.state == Options.State.Help && Time.timeScale == 0f && help.GetComponent<GuiGroup>().visible);
		Assert.All(riders, r => Assert.Equal(BaseState.INACTIVE, r.currentState.Name));
		// Its resume button sets the game state back: the help hides and the riders take the start.
		Options.state = Options.State.Game;
		Host.Frames(3);
		Assert.False(help.GetComponent<GuiGroup>().visible);
		Assert.All(riders, r => Assert.Equal(BaseState.START, r.currentState.Name));
		// The countdown waits for the camera to come from its start pose to the riding one.
		Assert.Equal(ShowMessage.States.None, countdown.getReady.state);
		// Get ready, 3, 2, 1 with their ticks, GO with its sound; the in-game music follows the intro once.
		float z = player.transform.position.z;
		Host.Frames(150);
		Assert.All(messages, m => Assert.Equal(ShowMessage.States.Done, m.state));
		Assert.Equal(new[] { 4, 1 }, new[] { "SFX_321_GO", "SFX_GO" }.Select(id => Host.Sounds.Count(s => s == id)));
		Assert.Equal(new[] { "BGM_INGAME_INTRO", "BGM_INGAME" }, Host.Sounds.Where(s => s.StartsWith("BGM")));
		// Every rider leaves the start with its thrust.
		Assert.All(enemies, r => Assert.Equal(BaseState.INITIAL_THRUST, r.currentState.Name));
		Assert.True(player.currentState.Name != BaseState.START && player.transform.position.z > z + 1);
	}

	[Fact]
	public void HudShowsPlacesByProgressAlongTheRailWithScoreTurboAndFlags()
	{
		Race();
		// The gauge starts full; half of it is left after a turbo.
		Assert.Equal(1f, hud.HUDTurboFull.value, 2);
		player.GetComponent<SpeedStats>().turboGauge = 50;
		Host.Frames(150);
		// On the rail: Enemy02 ahead, the player, Enemy03 just behind on the same stretch, Enemy04 last.
		Assert.Equal(new[] { "Enemy02_V3", "Player_V3", "Enemy03_V3", "Enemy04_V3" }, PositionManager.instance.positions.Select(p => p.go.name));
		Assert.True(Shown("2nd") && Shown("0"));
		Assert.Equal(0.5f, hud.HUDTurbo.value, 2);
		Assert.True(hud.HUDTurbo.active && !hud.HUDTurboFull.active && hud.GUITextAproachArrow.visible);
		Assert.Equal(7, Host.Drawn.Count(d => d.image == hud.flagTexture));
	}

	[Fact]
	public void PlacesCountOnlyTheRivalsOnTheTrack()
	{
		Race(rivals: 2);
		Host.Frames(10);
		Assert.Equal(new[] { "Enemy02_V3", "Player_V3", "Enemy03_V3" }, PositionManager.instance.positions.Select(p => p.go.name));
		Assert.True(Shown("2nd"));
	}

	[Fact]
	public void FlagsScoreByPlaceAndMissesDisqualifyPastTheLimit()
	{
		GameObject flagFeedback = new GameObject("FlagFeedback");
		Race();
		GoodSideTrigger good = Add<GoodSideTrigger>(null, "GoodSide", g => g.feedback = flagFeedback);
		FlagTrigger pole = Add<FlagTrigger>(null, "Flag");
		WrongSideTrigger[] wrong = Enumerable.Range(0, 6).Select(i => Add<BoxCollider>(null, "WrongSide", b => b.isTrigger = true).gameObject.AddComponent<WrongSideTrigger>()).ToArray();
		Host.Frame();
		// A good-side pass in 2nd place scores the flag base times the 2nd place multiplier.
		Pass(good);
		Assert.Equal(150, score.inGameScore);
		Assert.True(Shown("+150") && Shown("150") && GameObject.Find("FlagFeedback(Clone)"));
		// Hitting the flag knocks the rider over and counts a miss; so does passing on its wrong side.
		Pass(pole, frames: 2);
		Assert.Contains(player.currentState.Name, new[] { BaseState.KNOCKED_L, BaseState.KNOCKED_R });
		Pass(wrong[0], "OnTriggerExit");
		// Each miss takes away only the collider of the flag passed on its wrong side; the pole took none.
		Assert.True(!wrong[0].collider && wrong.Skip(1).All(w => w.collider));
		Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { hud.missedFlags, score.flagsLost, Host.Drawn.Count(d => d.image == hud.missedFlagTexture), Host.Sounds.Count(s => s == "SFX_FLAG_WRONG") });
		Assert.False(WrongSideTrigger.raceOver);
		// The amateur limit is 7 misses: the 7th ends the race, disqualified.
		for (int i = 1; i < 6; i++) Pass(wrong[i], "OnTriggerExit", 0);
		Assert.True(WrongSideTrigger.raceOver && feedback.disqualifiedMessage.state == ShowMessage.States.Appear);
		Host.Frames(200);
		Assert.True(finish.raceEnded && Shown("DISQUALIFIED!"));
	}

	[Fact]
	public void TokensAddScoreAndTurboByCharacterAShoveTakedownRewardsTurboAndRampsJump()
	{
		GameInfo.currentMainCharacter = GameInfo.MainCharacterType.MainCharacter01;
		GameObject tokenFeedback = new GameObject("TokenFeedback");
		Race();
		SpeedStats stats = player.GetComponent<SpeedStats>(); stats.turboGauge = 0;
		// A token in 2nd place: the first character's token score times the 2nd place multiplier, and its turbo.
		TokenTrigger token = Add<TokenTrigger>(null, "Token", t => t.feedback = tokenFeedback);
		Pass(token);
		Assert.Equal(150, score.inGameScore);
		Assert.Equal(GameInfo.TurboIncreaseForTokenMC01, stats.turboGauge);
		Assert.True(Host.Sounds.Contains("SFX_TOKEN") && !token);
		// Action shoves towards the nearest rival (Enemy03, on the right): the right hand hits it, it staggers
		// and falls, and the fall counts a takedown with the character's turbo reward.
		GameObject hand = player.transform.Find("player_rt_index_a_jnt").gameObject;
		ShoveTrigger shove = hand.AddComponent<ShoveTrigger>(); shove.player = player.gameObject; shove.rightHand = true;
		Input.SetAxis("Action", 1);
		Host.Frames(3);
		Input.SetAxis("Action", 0);
		Assert.True(player.currentState.Name == BaseState.SHOVE && hand.active);
		Host.SendPhysics(hand, "OnTriggerEnter", enemies[1].controller);
		Host.Frames(3);
		Assert.Equal(BaseState.STUNNED, enemies[1].currentState.Name);
		Host.Frames(60);
		Assert.Contains(enemies[1].currentState.Name, new[] { BaseState.KNOCKED_L, BaseState.KNOCKED_R });
		Assert.Equal(1, score.takedownCount);
		Assert.Equal(GameInfo.TurboIncreaseForTokenMC01 + GameInfo.TurboIncreaseRewardForShoveMC01, stats.turboGauge);
		Assert.NotEqual(ShowMessage.States.None, feedback.takedownMessage.state);
		// Leaving a ramp's trigger throws the rider up into the jump; its shadow and trail hide.
		JumpTrigger ramp = Add<JumpTrigger>(null, "Ramp", j => j.jumpForce = 7);
		Host.Frames(60);
		float y = player.transform.position.y;
		Pass(ramp, "OnTriggerExit", 10);
		Assert.Equal(BaseState.JUMP, player.currentState.Name);
		Assert.True(player.transform.position.y > y && !shadow.enabled && !trail.enabled);
		// It falls back onto the track, lands its trick and rides on as the gas asks.
		Input.SetKey(KeyCode.UpArrow, true); Input.SetAxis("Vertical", 1);
		Host.Frames(300);
		Assert.True(player.currentState.Name == BaseState.ACCEL && player.transform.position.y == y, player.currentState.Name + " " + player.transform.position);
	}

	[Fact]
	public void TimeAttackClockCountsDownFromTheLevelTimeAddsFlagTimeAndReportsTimeUp()
	{
		GameInfo.currentGameMode = GameInfo.GameMode.TimeAttack;
		GameObject flagFeedback = new GameObject("FlagFeedback");
		Race();
		LevelTimeTrigger startLine = Add<LevelTimeTrigger>(null, "LevelTime");
		GoodSideTrigger good = Add<GoodSideTrigger>(null, "GoodSide", g => g.feedback = flagFeedback);
		Host.Frame();
		Assert.Equal(TimeCount.TimerState.Stopped, clock.GetState());
		Assert.True(Shown("10:00") && !hud.HUDPosition.visible);
		// The start line runs the clock from the level time (plus the second shown first).
		Pass(startLine, frames: 0);
		Host.Frames(6, 0.25f);
		Assert.Equal(9.5f, clock.GetTime(), 3);
		Assert.True(Shown("09:50"));
		// A good-side flag gives its seconds back with its message; the start line again changes nothing.
		Pass(good, frames: 0);
		Pass(startLine, frames: 0);
		Host.Frame(0.25f);
		Assert.Equal(12.25f, clock.GetTime(), 3);
		Assert.True(Shown("+3 SECONDS"));
		// At zero the time is up: the time-out message, then the results of a disqualified race, scored as
		// place 3 with no time bonus.
		Host.Frames(49, 0.25f);
		Assert.True(clock.GetState() == TimeCount.TimerState.TimeUp && feedback.timeOutMessage.state != ShowMessage.States.None);
		Host.Frames(12, 0.25f);
		Assert.True(Shown("DISQUALIFIED!"));
		Assert.Equal(new[] { 3, 0, 200 }, new[] { score.finishingPlace, score.timeLeftScore, score.totalScore });
	}

	[Fact]
	public void FinishShowsPlaceAndTrackFillsTheResultsSavesBestAndUnlocksAndNextSendsTheScore()
	{
		GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Pro;
		Race();
		Pass(finish, frames: 2);
		// 2nd: the applause for a loss, the rider's race is over, the time attack it unlocks is saved and announced.
		Assert.True(Host.Sounds.Contains("SFX_APLAUSOS_LOSE") && player.currentState.Name == BaseState.RACEOVER);
		Assert.Equal(1, PlayerPrefs.GetInt("Unlock TimeAttackFirstRound"));
		Assert.True(Shown("YOU UNLOCKED: RAIL YARD TIME ATTACK"));
		// The results replace the HUD: place and track, flags lost, takedowns, place bonus, difficulty and total.
		Host.Frames(160);
		Assert.False(hud.gameObject.active);
		foreach (string line in new[] { "2nd Place", "Rail Yard", "flagsLost  x 0", "takedowns  x 0", "500", "x2", "1000" })
			Assert.True(Shown(line), line);
		Assert.Equal(1000, PlayerPrefs.GetInt("Normal4"));
		// Restart is only in the Cytera build; Next sends the score to the page and goes to the menu.
		Assert.False(results.restartButton);
		Click(results.nextButton);
		Assert.Equal(new[] { 1 }, Host.Levels);
		Assert.Equal(new[] { "$.u3dobject.callFlashFunction", "hideUnity", "showFlash" }, Host.Calls.Select(c => c.function));
		Assert.Equal("reciveNewScore([\"1000\",\"1000\"])", Host.Calls[0].args[1]);
	}

	[Fact]
	public void CyteraResultsRestartTheRaceWithoutSendingAndTheDemoEndFreezesTime()
	{
		Race(cytera: true);
		results.nextLabel.gameObject.AddComponent<FinalResultsLabel>().cyteraLabel = StringConsts.PLAY_AGAIN;
		EndDemo end = Add<EndDemo>(null, "EndDemo", d => d.demoRestartRect = new Rect(300, 200, 100, 30));
		Pass(finish, frames: 160);
		Assert.True(Shown(Strings.Get(StringConsts.PLAY_AGAIN)));
		Pass(end);
		Assert.True(Time.timeScale == 0f && Shown(" RACE OVER ") && Shown("Restart Game"));
		Assert.Equal(3, Camera.main.GetComponent<GlowEffect>().blurIterations);
		Click(results.restartButton);
		Assert.Equal(new[] { 3 }, Host.Levels);
		Assert.Empty(Host.Calls);
	}

	[Fact]
	public void TotalScalesByDifficultyAddsTheTimeBonusOnlyInTimeAttackAndFlagsLostStopAtSeven()
	{
		Race();
		for (int i = 0; i < 9; i++) score.BadSide();
		score.Takedown(); score.FinishRace(1); score.SetTimeLeft(4);
		Assert.Equal(7, score.flagsLost);
		Assert.Equal(50 + 500 - 7 * 20, score.totalScore);
		GameInfo.currentDifficultyLevel = GameInfo.DifficultyLevel.Pro;
		Assert.Equal(2 * 410, score.totalScore);
		GameInfo.currentGameMode = GameInfo.GameMode.TimeAttack;
		Assert.Equal(2 * 410 + 4 * 100, score.totalScore);
		Assert.Equal(1220, PlayerPrefs.GetInt("TimeAttack4"));
		// Flags lost take the total below zero: it counts as zero.
		score.FinishRace(3);
		GameInfo.currentGameMode = GameInfo.GameMode.Normal;
		Assert.Equal(0, score.totalScore);
	}

	[Fact]
	public void APlaceBeyondTheOrdinalTableTakesItsLastSuffix()
	{
		Race(playerZ: -10, ordinals: new[] { StringConsts.ORDINAL_1, StringConsts.ORDINAL_2, StringConsts.ORDINAL_4 });
		Assert.True(Shown("4th"));
		Pass(finish, frames: 160);
		Assert.True(Shown("4th Place"));
	}
}
