/*
 * Drives the race HUD: score label, position or timer text, two turbo bars, missed-flag icons and
 * an arrow toward another racer. Start hides the timer in normal mode or the position otherwise,
 * and enables turbo bar swapping two seconds later. Update lazily finds the position manager and
 * the player's components, returning early until the Managers and Player_V3 objects and their
 * components exist, then refreshes each element every frame. The static instance points at the
 * last Hud to run Start.
 */
using UnityEngine;

public class Hud : MonoBehaviour {
	public Texture2D flagTexture;
	public Texture2D missedFlagTexture;
	
	public GuiTexture[] flags;
	public GuiLabel HUDScore, HUDPosition;
	public TurboBar2 HUDTurbo;
	public TurboBar2 HUDTurboFull;
	private TurboBar2 current;
	public ApproachArrow HUDApproachArrow;
	
	public PositionManager positionManager;
	public SpeedStats speedStats;
	
	public static Hud instance;
	
	public PlayerStateMaster psm;
	
	int _score;
	
	public int score {
		// Setting the score also pushes its text to the score label.
		set {
			_score = value;
			HUDScore.SetText(score.ToString()); 
		}
		get {
			return _score;
		}
	}
	
	private bool doTurbo = false;
	
	public float turbo {
		// A value of 0.99 or more goes to the full bar and anything lower to the normal bar.
		// Current records that bar so Update can lerp from it. The active flags switch only after
		// HudHack sets doTurbo, so during the first two seconds only the values move.
		set {
			if(value >= 0.99f) {
				if(doTurbo) {
					HUDTurbo.active = false;
					HUDTurboFull.active = true;
				}
				HUDTurboFull.value = value;
				current = HUDTurboFull;
				
			} else {
				if(doTurbo) {
					HUDTurboFull.active = false;
					HUDTurbo.active = true;
				}
				HUDTurbo.value = value;
				current = HUDTurbo;
			}
		}
	}
	public GuiTexture GUITextAproachArrow;
	
	int _missedFlags;
	public int missedFlags {
		// Icons with an index below the count get the missed texture and the rest the normal one.
		// For example, 2 marks flags[0] and flags[1]; a count above flags.Length marks them all.
		set {
			_missedFlags = value;
			for(int i=0;i<flags.Length;i++) {
				if(i<_missedFlags) {
					flags[i].texture = missedFlagTexture;
				} else {
					flags[i].texture = flagTexture;
				}
			}
		}
		get {
			return _missedFlags;
		}
	}
	
	public GuiLabel HUDTime;
	public GuiLabel HUDTimeLeftLabel;
	public bool raceEnded;
	
	float maxTurboGauge;

	private bool onceInALifeTime = true;

	void Start() {
		
		GUITextAproachArrow.visible = false;
		
		doTurbo = false;
		instance = this;
		if(GameInfo.currentGameMode == GameInfo.GameMode.Normal) {
			HUDTime.visible = false;
			HUDTimeLeftLabel.visible = false;
		} else {
			HUDPosition.visible = false;
		}
		
		// HudHack runs two seconds later and enables the show/hide swaps in the turbo setter.
		this.Invoke("HudHack", 2);
	}
	
	public void HudHack() {
		doTurbo = true;
	}
	
	void Reset() {
		score = 0;
		missedFlags = 0;
	}
	
	
	void Update () {
		// Runs once, on the first Update. On Pro or Amateur, the first N icons swap with the last
		// N (N is that level's wrong-flag count), then slots N to 6 are hidden. With seven icons
		// and N of 3, icons 4-6 move to slots 0-2 and slots 3-6 hide, so missedFlags marks those
		// three. The hide loop stops at index 6, so flags needs at least seven entries.
		if(onceInALifeTime)
		{
			if (GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Pro)
			{
				for (int i = 0; i < GameInfo.difficultyProWrongCount; i++)
				{
					GuiTexture flagTemp = flags[i];
					flags[i] = flags[flags.Length - GameInfo.difficultyProWrongCount + i];
					flags[flags.Length - GameInfo.difficultyProWrongCount + i] = flagTemp;
				}
				
				for (int i = GameInfo.difficultyProWrongCount; i < 7; i++)
				{
					flags[i].visible = false;
				}
			}
			if (GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Amateur)
			{
				for (int i = 0; i < GameInfo.difficultyAmateurWrongCount; i++)
				{
					GuiTexture flagTemp = flags[i];
					flags[i] = flags[flags.Length - GameInfo.difficultyAmateurWrongCount + i];
					flags[flags.Length - GameInfo.difficultyAmateurWrongCount + i] = flagTemp;
				}
				
				for (int i = GameInfo.difficultyAmateurWrongCount; i < 7; i++)
				{
					flags[i].visible = false;
				}
			}
			
			onceInALifeTime = false;
		}
		
		if(!positionManager) {	//serve pra checar se ja ta instanciado
			GameObject aux = GameObject.Find("Managers");	//nao pode ser no Awake, por causa da ordem de execucao de Awake de cada game object
			positionManager = aux.GetComponent<PositionManager>();
			if(!positionManager)
				return;
		}
		// Once found, the max gauge is cached and turbo is set straight to the current ratio. That
		// gives current a bar, which the lerp further down reads in this same frame.
		if(!speedStats) {
			GameObject mainPlayer = GameObject.Find("Player_V3");
			if(!mainPlayer)
				return;
			speedStats = mainPlayer.GetComponent<SpeedStats>();
			psm = mainPlayer.GetComponent<PlayerStateMaster>();
			
			if(!speedStats || !psm)
				return;
			
			maxTurboGauge = speedStats.turboMaxGauge;
			
			turbo = speedStats.turboGauge/maxTurboGauge;
		}
		
		if(!raceEnded) {
			if(GameInfo.currentGameMode == GameInfo.GameMode.Normal) {
				// The index is clamped to the last ordinal, so places beyond the table reuse its
				// final suffix. The label shows index+1, so index 0 gives 1 followed by the first
				// suffix.
				int ordIdx = positionManager.MainCharacter.currentPosition < Ordinals.instance.ordinals.Length ? positionManager.MainCharacter.currentPosition : Ordinals.instance.ordinals.Length - 1;
				HUDPosition.SetText("" + (positionManager.MainCharacter.currentPosition+1) + Ordinals.instance.strings[ordIdx]);
			} else {
				// The integer part of the raw time fills the first field and the first two
				// decimals the second, each padded to two digits. For example, 7.256 gives 07:25.
				float rawTime = TimeCount.instance.GetTime();
				int min = (int)rawTime;
				int sec = (int)((rawTime - (int)rawTime) * 100);
				HUDTime.SetText((min < 10 ? "0" : "") + (min > 0 ? min : 0) + 
								":" + (sec < 10 ? "0" : "") + (sec > 0 ? sec : 0));
			}
		}
		
		// The bar covers 10% of the gap to the gauge ratio per frame. A jump from 0.2 to 1.0
		// therefore shows 0.28 next frame.
		turbo = Mathf.Lerp(current.value, speedStats.turboGauge/maxTurboGauge, 0.1f);
		
		// In normal mode the arrow appears the first time the player leaves the START and INACTIVE
		// states; nothing here hides it again.
		if(GameInfo.currentGameMode == GameInfo.GameMode.Normal && !GUITextAproachArrow.visible && psm.currentState.Name != BaseState.START && psm.currentState.Name != BaseState.INACTIVE ) {
			GUITextAproachArrow.visible = true;
		}
		
		// If no racer holds the next position index, the arrow distance eases 30% per frame toward
		// its far distance. Otherwise it takes the real distance to that racer and eases its angle
		// toward ten times the racer's negated local x. Any exception here is swallowed.
		try {
			if(positionManager.MainCharacter.currentPosition >= positionManager.positions.Length-1) {
				HUDApproachArrow.distance = Mathf.Lerp(HUDApproachArrow.distance, HUDApproachArrow.farDistance, 0.3f);
			} else {
				HUDApproachArrow.distance = Vector3.Distance(positionManager.MainCharacter.go.transform.position, positionManager.positions[positionManager.MainCharacter.currentPosition+1].go.transform.position);
			
				Vector3 localNextPosition = positionManager.MainCharacter.go.transform.InverseTransformPoint(positionManager.positions[positionManager.MainCharacter.currentPosition+1].go.transform.position);
			
				HUDApproachArrow.angle = Mathf.Lerp(HUDApproachArrow.angle, -localNextPosition.x * 10, 0.1f);
			}
		} catch {
		}
		
		// This label is rewritten each frame from Score.instance.inGameScore, not from the score
		// property.
		HUDScore.SetText(Score.instance.inGameScore.ToString());
	}
	
	

}
