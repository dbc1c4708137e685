using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs 5 and 6: the player's rider on the rail, and the computer riders following it.
public class RidingTests
{
	PlayerStateMaster player;

	public RidingTests()
	{
		Host.Reset();
		Host.ThrowErrors = true;
		GameInfo.currentGameMode = GameInfo.GameMode.TimeAttack;
		// the board's turning, as BoardApplier sets it
		GameInfo.turnMultiplier = 0.2f; GameInfo.turnOffsetMin = 0.9f; GameInfo.turnOffsetMax = 1.1f;
		Add<Camera>(null, "Main Camera").tag = "MainCamera";
		Add<SoundEngine>(null, "SoundEngine", e => e.SoundGOs = Enumerable.Range(0, (int)SoundEngine.SoundID.MAX)
			.Select(i => Add<AudioSource>(null, ((SoundEngine.SoundID)i).ToString(), a => a.clip = new AudioClip { name = a.name }).gameObject).ToArray());
		Add<Options>(null, "Options");
		// The rail runs along z with a waypoint every 10 units, each facing the way on.
		Add<WayPointGenerator>(null, "Rail", r => { r.tag = "Rail"; r.waypoints = Enumerable.Range(0, 12)
			.Select(i => Add<WayPoint>(null, "WayPoint" + i, w => w.transform.position = new Vector3(0, 0, 10 * i))).ToArray(); });
		Track();
	}

	// The track under the rail: a box on the track layer, its top at the riders' height.
	internal static void Track()
	{
		Add<BoxCollider>(null, "Track", b => { b.gameObject.layer = 13; b.transform.position = new Vector3(0, -5, 50); b.size = new Vector3(100, 10, 300); });
	}

	// A component on its own object, woken after the fields the scene sets.
	static T Add<T>(GameObject parent, string name, System.Action<T> scene = null) where T : Component
	{
		GameObject go = new GameObject(name);
		go.active = false;
		if (parent != null) go.transform.parent = parent.transform;
		T c = go.AddComponent<T>();
		if (scene != null) scene(c);
		go.active = true;
		return c;
	}

	// A rider as the level holds it: the rig with its shove hands and model roots, controller, stats, the
	// animations of its action list, the morph; a computer rider follows the rail.
	static T Rider<T>(string name, float x, float z, PositionManager.PlayerID id = 0, bool riding = false) where T : PlayerStateMaster
	{
		bool enemy = typeof(T) == typeof(EnemyStateMaster);
		return Add<T>(null, name, r => {
			r.tag = enemy ? "Enemy" : "MainCharacter";
			r.gameObject.layer = enemy ? 9 : 8;
			r.transform.position = new Vector3(x, 0, z);
			r.startRiding = riding;
			foreach (string bone in new[] { "player_lf_index_a_jnt", "player_rt_index_a_jnt", "Model", "InitialModel" })
				new GameObject(bone).transform.parent = r.transform;
			r.controller = r.gameObject.AddComponent<CharacterController>();
			SpeedStats s = r.gameObject.AddComponent<SpeedStats>();
			s.minSpeed = 6; s.maxSpeed = 20; s.speedIncrease = 0.05f; s.speedDecrease = 0.5f;
			s.turboIncrease = 1; s.turboMaxSpeed = 30; s.turboUse = 20; s.turboTurn = 2; s.startThrust = 8;
			Animation animation = r.gameObject.AddComponent<Animation>();
			r.gameObject.AddComponent<ActionMatcher>().avatarAnimation = animation;
			r.gameObject.AddComponent<Avatar>().actionListPath = "ActionLists/Player";
			foreach (Action a in ActionListBuilder.LoadActionList("ActionLists/Player")) animation.AddClip(new AnimationClip { name = a.animName }, a.animName);
			Morph morph = r.gameObject.AddComponent<Morph>();
			morph.modelRoot = r.transform.Find("Model").gameObject; morph.initialModelRoot = r.transform.Find("InitialModel").gameObject;
			morph.bonesForShakingGO = new GameObject[0];
			if (enemy) {
				PathFollower2 p = r.gameObject.AddComponent<PathFollower2>();
				p.ID = id; p.maxRotation = 1.5f; p.TimeForCurveCheck = 0.5f; p.randomRange = 1;
				p.CurveAccuracy = p.CheckCurveAccuracy = p.MaxSpeedAccuracy = p.ShoveAccuracy = 1;
				p.distanceForTurbo = 100; p.endgingFirst = true;
			}
		});
	}

	[Fact]
	public void KeysRideThePlayerFromTheStartAlongTheRailWithItsAnimationsAndTheCameraFollows()
	{
		player = Rider<PlayerStateMaster>("Player_V3", 0, 1);
		Camera.main.transform.parent = player.transform;
		Add<MusicManager>(null, "MusicManager");
		CountdownManager countdown = Add<CountdownManager>(null, "Countdown", c => {
			c.sm = new[] { player };
			c.getReady = Message("GetReady"); c.msg3 = Message("3"); c.msg2 = Message("2"); c.msg1 = Message("1"); c.go = Message("Go");
		});
		// The camera's places sit on the rider, each a step further back with a wider view.
		CameraManager cameras = Add<CameraManager>(null, "CameraManager", m => {
			int i = 0;
			foreach (FieldInfo f in typeof(CameraManager).GetFields().Where(f => f.FieldType == typeof(CameraAttributes)).ToArray())
				f.SetValue(m, Add<CameraAttributes>(player.gameObject, f.Name, a => { a.transform.localPosition = new Vector3(0, 2, -++i); a.FieldOfView = 50 + i; }));
			m.speedEffect = new GameObject("SpeedEffect");
			m.countdownManager = countdown;
		});
		Morph morph = player.GetComponent<Morph>();
		ActionMatcher animation = player.GetComponent<ActionMatcher>();
		Host.Frames(5);
		Assert.Equal(BaseState.INACTIVE, player.currentState.Name);

		// The help hides: the rider takes the start, whose camera starts the countdown; at GO it rides on the gas.
		Options.instance.Hack();
		Input.SetAxis("Vertical", 1);
		Host.Frames(3);
		Assert.Equal(BaseState.START, player.currentState.Name);
		Host.Frames(120);
		float z = player.transform.position.z;
		Input.SetAxis("MorphVertical", 1);
		Host.Frames(30);
		Assert.True(player.currentState.Name == BaseState.ACCEL && player.transform.position.z > z + 4);
		Assert.Equal("speedTurnCenter", animation.currentAnimName);
		Assert.Equal(cameras.CameraAccel.transform.localPosition.z, Camera.main.transform.localPosition.z, 0);
		Assert.Equal(cameras.CameraAccel.FieldOfView, Camera.main.fieldOfView);

		// Steering leans the rider and its animation, the model morphs by the lean and the camera swings.
		Input.SetAxis("MorphHorizontal", 0.5f);
		Host.Frames(30);
		Assert.True(player.transform.position.x > 0.5f && morph.ivalue == 0.5f && animation.currentAnimName == "speedTurnRight");
		Assert.Equal(cameras.CameraAccelTurnRight.FieldOfView, Camera.main.fieldOfView);

		// Turbo with gauge in it boosts past the top speed, drains the gauge and shows the speed effect.
		Input.SetAxis("Turbo", 1);
		Host.Frames(10);
		Assert.Equal(BaseState.TURBO, player.currentState.Name);
		Assert.True(cameras.speedEffect.active && player.currentState.movement.z > 20 && player.GetComponent<SpeedStats>().turboGauge < 100);

		// Brake: off the gas the rider slows back to its cruising speed.
		Input.SetAxis("Turbo", 0);
		Input.SetAxis("Vertical", -1);
		Host.Frames(120);
		Assert.Equal(BaseState.IDLE, player.currentState.Name);
		Assert.Equal(6, player.currentState.movement.z, 1);
		// All along, the flat track has held the rider at its height, untilted.
		Assert.True(player.transform.position.y == 0 && player.transform.eulerAngles.x == 0, player.transform.position + " " + player.transform.eulerAngles);
	}

	[Fact]
	public void ComputerRidersFollowTheWaypointsTakeTurboWhenBehindShoveThePlayerAndFinish()
	{
		EnemyStateMaster[] enemies = Race(80);
		EnemyStateMaster enemy = enemies[0];
		PathFollower2 path = enemy.GetComponent<PathFollower2>();

		// The riders follow the rail from waypoint to waypoint; far behind the player, the one whose profile
		// (applied by the AI manager) says so takes turbo.
		Host.Frames(60);
		Assert.Equal(new[] { BaseState.TURBO, BaseState.ACCEL, BaseState.ACCEL }, enemies.Select(e => e.currentState.Name));
		Assert.True(enemy.GetComponent<SpeedStats>().turboGauge < 100);
		Host.Frames(120);
		Assert.All(enemies, e => Assert.True(e.transform.position.z > 20 && Mathf.Abs(e.transform.position.x) < 3 && e.transform.position.y == 0, e.transform.position.ToString()));
		Assert.True(path.currentTargetPoint >= 3);

		// Beside the player within reach, a rider shoves towards it.
		EnemyShoveDetection reach = Add<EnemyShoveDetection>(enemy.gameObject, "Reach", d => { d.transform.localPosition = Vector3.zero; d.esm = enemy; d.follow = path; d.minDistance = 3; });
		player.transform.position = enemy.transform.position + enemy.transform.right;
		Host.SendPhysics(reach.gameObject, "OnTriggerStay", player.controller);
		Host.Frames(3);
		Assert.Equal(BaseState.SHOVE, enemy.currentState.Name);
		Assert.True(enemy.transform.Find("player_rt_index_a_jnt").gameObject.active);

		// The finish line ends its race: it brakes, turns away and stops.
		EnemyFinishLineTrigger finish = Add<EnemyFinishLineTrigger>(null, "EnemyFinish");
		Host.Frame();
		Host.SendPhysics(finish.gameObject, "OnTriggerEnter", enemy.controller);
		Host.Frames(2);
		Assert.True(enemy.currentState.Name == BaseState.RACEOVER && path.state == PathFollower2.States.End);
		Host.Frames(60);
		Assert.Equal(BaseState.INACTIVE, enemy.currentState.Name);
	}

	[Fact]
	public void TheFirstSwapAskedForWinsAndTheNewStateWakesWithTheSpeedAndTheStateItCameFrom()
	{
		player = Rider<PlayerStateMaster>("Player_V3", 0, 1, riding: true);
		Host.Frames(5);
		// A flag pole knocks the rider while the gas is held: the knock stands, with its animation, until it ends.
		Input.SetAxis("Vertical", 1);
		player.currentState.SwapState(BaseState.KNOCKED_L);
		Host.Frames(5);
		Assert.True(player.currentState.Name == BaseState.KNOCKED_L && player.GetComponent<ActionMatcher>().currentAnimName == "knockDownLeft");
		Host.Frames(80);
		Assert.Equal(BaseState.ACCEL, player.currentState.Name);

		// Off the turbo (its sound stops) the rider slows from its turbo speed; coming from turbo, the gas
		// waits until it is back under top speed.
		Input.SetAxis("Turbo", 1);
		Host.Frames(40);
		Input.SetAxis("Turbo", 0);
		Host.Frames(3);
		Assert.True(player.currentState.Name == BaseState.DECEL && player.currentState.movement.z > 25);
		Assert.Contains("SFX_TURBO_OFF", Host.Sounds);
		// turbo's centred speed turn goes with it
		Assert.Equal("carvingCenter", player.GetComponent<ActionMatcher>().currentAnimName);
		for (int i = 0; i < 100 && player.currentState.Name == BaseState.DECEL; i++) Host.Frame();
		Assert.Equal(BaseState.ACCEL, player.currentState.Name);
		Assert.InRange(player.currentState.movement.z, 18, 20.5f);
	}

	[Fact]
	public void TheRailTurnsARiderBackOnlyToWithinItsLimitAngle()
	{
		player = Rider<PlayerStateMaster>("Player_V3", 0, 1, riding: true);
		player.transform.eulerAngles = new Vector3(0, 120, 0);
		Host.Frames(60);
		Assert.InRange(player.transform.eulerAngles.y, 70, 75);
		// Past the rail's second-to-last waypoint and its last, the rider rides on.
		player.transform.position = new Vector3(0, 0, 105);
		player.transform.eulerAngles = Vector3.zero;
		Host.Frames(90);
		Assert.True(player.transform.position.z > 112);
	}

	[Fact]
	public void APathTargetAdvancesPastEveryWaypointCrossedAndTheRailsEndTurnsTheRiderAway()
	{
		EnemyStateMaster[] enemies = Race(50);
		EnemyStateMaster enemy = enemies[0];
		PathFollower2 path = enemy.GetComponent<PathFollower2>();
		Host.Frames(3);
		Assert.Equal(1, path.currentTargetPoint);
		enemy.transform.position = new Vector3(0, 0, 45);
		Host.Frames(3);
		Assert.Equal(5, path.currentTargetPoint);
		enemy.transform.position = new Vector3(0, 0, 115);
		// beside the last waypoints, each too wide a turn to face, another rider ends its race too
		enemies[1].GetComponent<PathFollower2>().maxRotation = 0.5f;
		enemies[1].transform.position = new Vector3(10, 0, 95);
		// one heading left, its turn away passes north
		enemies[2].transform.position = new Vector3(3, 0, 115);
		enemies[2].transform.eulerAngles = new Vector3(0, 300, 0);
		Host.Frames(3);
		Assert.Equal(PathFollower2.States.End, path.state);
		Assert.Equal(PathFollower2.States.End, enemies[1].GetComponent<PathFollower2>().state);
		Assert.InRange(enemies[2].transform.eulerAngles.y, 300, 360);
		Host.Frames(90);
		Assert.Equal(130, enemy.transform.eulerAngles.y, 0);
		Assert.Equal(enemies[2].GetComponent<PathFollower2>().rightRot - 360, enemies[2].transform.eulerAngles.y, 0);
		Assert.Equal(BaseState.INACTIVE, enemies[2].currentState.Name);
	}

	[Fact]
	public void TheJumpButtonLiftsARunningCharacterAndGravityLandsItOnTheTrack()
	{
		CharacterController runner = Add<CharacterController>(null, "Runner", c => c.gameObject.AddComponent<CharacterMovement>());
		Host.Frames(10);
		Assert.True(runner.transform.position.y == 0 && runner.transform.position.z > 1);
		Input.SetButton("Jump", true);
		Host.Frames(15);
		Assert.True(runner.transform.position.y > 0.8f, runner.transform.position.ToString());
		Host.Frames(60);
		Assert.Equal(0, runner.transform.position.y);
	}

	[Fact]
	public void APathSteersTheShortWayRoundNorthAndDropsAPursuitOfAPointBehindTheRider()
	{
		EnemyStateMaster[] enemies = Race(50);
		Host.Frames(3);
		// Left of the rail, its targets lie to the right; set just left of north, it steers as when set on north.
		PathFollower2 path = enemies[1].GetComponent<PathFollower2>();
		path.PlayerAIStats[AIStats.CurveAccuracy] = 0;
		enemies[1].transform.position = new Vector3(-5, 0, 10);
		enemies[1].transform.eulerAngles = new Vector3(0, 350, 0);
		Host.Frames(60);
		Assert.True(path.horizontalAxis < 0, path.horizontalAxis.ToString());

		// Ahead of the player on the rail, a pursuit of it is dropped at once.
		PathFollower2 chaser = enemies[2].GetComponent<PathFollower2>();
		chaser.PlayerAIStats[AIStats.Agresivity] = 1;
		chaser.TimeForPursuit = 5;
		enemies[2].transform.position = new Vector3(0, 0, 60);
		MainCharacterDetection detection = Add<MainCharacterDetection>(enemies[2].gameObject, "Detection", d => d.player = chaser);
		Host.SendPhysics(detection.gameObject, "OnTriggerEnter", player.controller);
		Assert.Equal(PathFollower2.States.FollowTarget, chaser.state);
	}

	// The player's rider and the three computer riders on the rail, riding, with the race places.
	EnemyStateMaster[] Race(float playerZ)
	{
		GameInfo.currentGameMode = GameInfo.GameMode.Normal;
		player = Rider<PlayerStateMaster>("Player_V3", 0, playerZ);
		EnemyStateMaster[] enemies = new[] { PositionManager.PlayerID.Player2, PositionManager.PlayerID.Player3, PositionManager.PlayerID.Player4 }
			.Select(id => Rider<EnemyStateMaster>("Enemy0" + (int)(id + 1) + "_V3", (int)id - 2, 2, id, true)).ToArray();
		Add<PositionManager>(null, "Managers", m => {
			m.gameObject.AddComponent<AIManager>();
			StatApplier profile = m.gameObject.AddComponent<StatApplier>();
			profile.ID = PositionManager.PlayerID.Player2;
			profile.distanceTrigger = 2;
			profile.CurveAccuracy = profile.CheckCurveAccuracy = profile.TurboAccuracy = profile.MaxSpeedAccuracy = profile.ShoveAccuracy = 1;
		});
		return enemies;
	}

	// A countdown message: its first child holds what it shows.
	static ShowMessage Message(string name)
	{
		return Add<ShowMessage>(null, name, s => { s.timeforAppear = s.timeforStay = 0.1f; new GameObject("Content").transform.parent = s.transform; });
	}
}
