/*
 * Accumulates one race's score and stores best scores. Triggers call GoodSide, Token, BadSide and
 * Takedown during the race, and FinishRace and SetTimeLeft record the ending. The derived
 * properties then combine these counts with the inspector tables. Best scores live in PlayerPrefs
 * under the game-mode name followed by the track number.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	
	public static Score instance;
	
	public static int overAllScore;
	
	public int flagBase;
	public float[] positionFlagMultipliers;
	private int coinBase;
	public float[] positionCoinMultipliers;
	public int takedownBase;
	/// <summary>
	/// Indexed by the zero-based finishing place, including 3 on disqualification, so it needs at
	/// least four entries.
	/// </summary>
	public int[] finishingPlaceBase;
	public int flagLostBase;
	/// <summary>
	/// Indexed by the difficulty level's integer value.
	/// </summary>
	public float[] dificultyMultipliers;
	
	public int takedownCount;
	
	public int flagsLost;
	
	public int timeLeftBase = 100;	// base(pre modifier) value of the left time scoring
	private int _timeLeft;	// current score based time left, acumulative.
	
	private int _finishingPlace;	// the index of the position in the race where the player finished
	
	private int _inGameScore;	// the accumulated score of the race
	
	[HideInInspector]
	public int finishingPlace
	{
		get { return _finishingPlace; }
	}
	
	[HideInInspector]
	public int inGameScore
	{
		get { return _inGameScore; }
	}
	
	[HideInInspector]
	public int takedownScore
	{
		get { return takedownCount * takedownBase; }
	}
	
	[HideInInspector]
	public int finishingPlaceScore
	{
		get { return finishingPlaceBase[finishingPlace]; }
	}
	
	[HideInInspector]
	public int flagsLostScore
	{
		get { return flagsLost * flagLostBase; }
	}
	
	[HideInInspector]
	public int totalScore
	{
		get {
			// Example: in-game 500 plus takedowns 200 plus place 300 minus flags 100 with
			// multiplier 1.5 gives 1350. In time attack, time left times timeLeftBase is then
			// added without the multiplier.
			int temp = (int)((inGameScore + takedownScore + finishingPlaceScore - flagsLostScore) * dificultyMultipliers[(int)GameInfo.currentDifficultyLevel]);
			if(GameInfo.currentGameMode == GameInfo.GameMode.TimeAttack)
				temp += _timeLeft * timeLeftBase;
			
			if(temp < 0)
				temp = 0;
			
			// Every read of this property may overwrite the saved best score.
			SetBestScore(temp);
			
			return temp;
		}
	}
	
	[HideInInspector]
	public int timeLeftScore
	{
		get { return	_timeLeft * timeLeftBase; }
	}
	
	public void SetTimeLeft(int secs)
	{
		_timeLeft = secs;
	}
	
	public static void SetBestScore(int currentScore)
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the first positive score for a mode
		// and level is always saved.
		if(currentScore > PlayerPrefs.GetInt(GameInfo.currentGameMode.ToString() + TrackLoader.currentLevel))
		{
			PlayerPrefs.SetInt(GameInfo.currentGameMode.ToString() + TrackLoader.currentLevel, currentScore);	
		}
	}
	
	public static int GetBestScore(GameInfo.GameMode gm,int track)
	{
		return PlayerPrefs.GetInt(gm.ToString() + track.ToString());
	}
	
	void Awake()
	{
		instance = this;
		
		
		// The token score base depends on the selected character.
		if(GameInfo.currentMainCharacter == GameInfo.MainCharacterType.MainCharacter01)
			coinBase = GameInfo.TokenScoreMC01;
		else
			coinBase = GameInfo.TokenScoreMC02;
	}
	
	
	public void GoodSide()
	{
		// Indexed by the player's current zero-based race position, so the multiplier arrays need
		// an entry per possible position.
		_inGameScore += (int)(this.positionFlagMultipliers[PositionManager.instance.MainCharacter.currentPosition] * flagBase);
	}
	
	public void Token()
	{
		_inGameScore += (int)(this.positionCoinMultipliers[PositionManager.instance.MainCharacter.currentPosition] * coinBase );
	}
	
	public void BadSide()
	{
		flagsLost ++;
		// Lost flags are capped at seven.
		if(flagsLost > 7)
			flagsLost = 7;
	}
	
	public void FinishRace(int position)
	{
		_finishingPlace = position;
	}
	
	public void Takedown()
	{
		takedownCount ++;
	}
	
	public static int OverallScore()
	{
		// Sums the saved bests of tracks 4, 5 and 6 in both Normal and TimeAttack.
		return GetBestScore(GameInfo.GameMode.Normal,4) + GetBestScore(GameInfo.GameMode.Normal,5) + GetBestScore(GameInfo.GameMode.Normal,6) + GetBestScore(GameInfo.GameMode.TimeAttack,4) + GetBestScore(GameInfo.GameMode.TimeAttack,5) + GetBestScore(GameInfo.GameMode.TimeAttack,6);
	}
}
