/*
 * Holds session-wide state as statics: the chosen board, character, difficulty, mode and track,
 * per-character tuning values, and the unlock table. Start resets unlocks to their defaults and
 * then loads them from PlayerPrefs. Finish maps the track just completed to the entries it
 * unlocks, records newly opened ones in lastUnlocked and saves the table.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour 
{
	public enum Boards { Board00, Board01, Board02, Board03, Board04, Board05 }

	public enum GameMode 
	{
		Normal,
		TimeAttack,
	}
	public static GameMode currentGameMode = GameMode.Normal; //In, referencia i checkpoint i goal set the game mode to be used in the results


	public static Boards currentBoard = Boards.Board05; 
	
	public enum MainCharacterType {MainCharacter01, MainCharacter02};
	public static MainCharacterType currentMainCharacter = MainCharacterType.MainCharacter02;
	public static int TokenScoreMC01 = 100;
	public static int TurboIncreaseForTokenMC01 = 5;
	public static int TurboIncreaseRewardForShoveMC01 = 35;
	public static int TokenScoreMC02 = 150;
	public static int TurboIncreaseForTokenMC02 = 15;
	public static int TurboIncreaseRewardForShoveMC02 = 15;


	public enum DifficultyLevel {Amateur, Pro};
	public static DifficultyLevel currentDifficultyLevel = DifficultyLevel.Amateur;
	public static int difficultyProWrongCount = 5;
	public static int difficultyAmateurWrongCount = 7;


	public enum Unlock
	{
		RaceFirstRound,
		RaceSemi,
		RaceFinal,
		TimeAttackFirstRound,
		TimeAttackSemi,
		TimeAttackFinal,
		Board1, Board2, Board3, Board4, Board5, Board6, Max
	}

	/// <summary>
	/// Indexed by casting an Unlock value to int; Max is only the length and names no entry.
	/// </summary>
	public static bool[] unlock = new bool[(int)Unlock.Max];
	public static Unlock[] lastUnlocked = new Unlock[5];
	public static int lastUnlockedCount = 0;

	public static void UnlockAll()
	{
		for(int i = 0; i < (int)Unlock.Max; i++) unlock[i] = true;
	}
	
	/// <summary>
	/// The defaults are the first race round and the first three boards.
	/// </summary>
	public static void ResetUnlocks()
	{
		for(int i = 0; i < (int)Unlock.Max; i++) unlock[i] = false;
		unlock[(int)Unlock.RaceFirstRound] = true;
		unlock[(int)Unlock.Board1] = true;
		unlock[(int)Unlock.Board2] = true;
		unlock[(int)Unlock.Board3] = true;
	}

	public static void Start()
	{
		ResetUnlocks();
		GetUnlockPrefs();
	}

	public static Unlock currentTrack = Unlock.RaceFirstRound;


	//Adds a track to unlocked tracks from the last finishing race
	private static void AddLastUnlocked(Unlock u)
	{
		// Entries that are already unlocked are skipped, so lastUnlocked lists only what this
		// finish newly opened, and replaying a track records nothing.
		if(unlock[(int)u])
			return;

		unlock[(int)u] = true;
		lastUnlocked[lastUnlockedCount] = u;
		lastUnlockedCount++;
	}

	public static bool Finish(int place)
	{
		bool ret = false;	//Has finishing the course actually unlocked something?
		lastUnlockedCount = 0;
		// currentTrack matches at most one of these checks. For example, finishing RaceFirstRound
		// in place 0 unlocks RaceSemi and TimeAttackFirstRound, while any other place unlocks only
		// TimeAttackFirstRound.
		if( currentTrack == Unlock.RaceFirstRound)
		{
			if(place == 0) //Race First round
				AddLastUnlocked(Unlock.RaceSemi);

			AddLastUnlocked(Unlock.TimeAttackFirstRound);

			ret = true;
		}

		if( currentTrack == Unlock.RaceSemi)
		{
			if(place == 0) //Race semi
				AddLastUnlocked(Unlock.RaceFinal);

			AddLastUnlocked(Unlock.TimeAttackSemi);

			ret = true;
		}

		if( currentTrack == Unlock.RaceFinal)
		{
			// No final race unlocking
			AddLastUnlocked(Unlock.TimeAttackFinal);

			ret = true;
		}
		
		if( currentTrack == Unlock.TimeAttackFirstRound)
		{
			AddLastUnlocked(Unlock.Board4);
			ret = true;
		}

		if( currentTrack == Unlock.TimeAttackSemi)
		{
			AddLastUnlocked(Unlock.Board5);
			unlock[(int)Unlock.Board5] = true;
			ret = true;
		}

		if( currentTrack == Unlock.TimeAttackFinal)
		{
			AddLastUnlocked(Unlock.Board6);  
			ret = true;
		}
		
		// ret is true whenever currentTrack is one of the six track entries, whether or not
		// AddLastUnlocked added anything.
		if(ret) //If something has been unlocked, save the unlocks!
			SaveUnlockPrefs();

		return ret;
	}



	public static void SaveUnlockPrefs()
	{
		// Keys are built from the enum name, such as "Unlock RaceSemi", so renaming an Unlock
		// member leaves its saved value unread.
		for(int i = 0; i < (int)Unlock.Max; i++) 
			PlayerPrefs.SetInt("Unlock " + (Unlock)i, unlock[i]?1:0);
	}

	public static void GetUnlockPrefs()
	{
		for(int i = 0; i < (int)Unlock.Max; i++) 
		{
			int checker = PlayerPrefs.GetInt("Unlock " + (Unlock)i, -1);
			// A single missing key discards everything loaded so far and falls back to the
			// defaults, so a partial save is never mixed in.
			if(checker == -1)	//If some of the unlocks is not set we reset all!
			{
				ResetUnlocks();
				return;
			}

			unlock[i]	= checker > 0 ? true : false;
		}
	}

	
	/*
	//////////////////
	// Game Fields
	*/
	//AIRACER
	public static float turnMultiplier;
	public static float turnOffsetMin;
	public static float turnOffsetMax;
	public static int balanceDirectionCount;
}
