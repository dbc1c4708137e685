/*
 * Gathers the BoardStats components on this object and sorts them by BoardID. Apply then takes the
 * entry at GameInfo.currentBoard, copies its speed values into SpeedStats and its turning and
 * balance values into GameInfo, and sets the board's texture offset and scale. Start runs Sort
 * before Apply, so the index counts positions in BoardID order.
 */
using UnityEngine;

public class BoardApplier : MonoBehaviour {
	
	private BoardStats[] board;
	public SpeedStats speedStats;
	public PlayerStateMaster psm;
	
	public Animation playerSpeedInterpolation;
	public GameObject boardGO;
	
	// Use this for initialization
	void Start () {
		board = GetComponents<BoardStats>();
		Sort();
		Apply();
	}
	
	public void Apply()
	{
		// The index is a position in the sorted array. For example, BoardIDs 3, 1, 2 sort to 1, 2,
		// 3, so index 0 picks ID 1.
		BoardStats tempBoard = board[(int)GameInfo.currentBoard];
		// A negative board stat keeps the current SpeedStats value; the GameInfo turn values below
		// are copied as they are.
		speedStats.maxSpeed = tempBoard.MaxSpeed >= 0 ? tempBoard.MaxSpeed : speedStats.maxSpeed;
		speedStats.speedIncrease = tempBoard.Accel >= 0 ? tempBoard.Accel : speedStats.speedIncrease;
		speedStats.turboIncrease = tempBoard.turboIncrease >= 0 ? tempBoard.turboIncrease : speedStats.turboIncrease;
		speedStats.turboMaxSpeed = tempBoard.turboMaxSpeed >= 0 ? tempBoard.turboMaxSpeed : speedStats.turboMaxSpeed;
		speedStats.turboUse = tempBoard.turboUse >= 0 ? tempBoard.turboUse : speedStats.turboUse;
		speedStats.turboMaxGauge = tempBoard.MaxTurboTotal >= 0 ? tempBoard.MaxTurboTotal : speedStats.turboMaxGauge;
		
		GameInfo.turnMultiplier = tempBoard.turnMultiplier;
		GameInfo.turnOffsetMax = tempBoard.turnOffsetMax;
		GameInfo.turnOffsetMin = tempBoard.turnOffsetMin;
		GameInfo.balanceDirectionCount = (int)tempBoard.balanceType;
		
		Debug.Log(GameInfo.currentBoard + " " + GameInfo.turnMultiplier + " " + GameInfo.turnOffsetMin + " " + GameInfo.turnOffsetMax);
		
		boardGO.renderer.material.mainTextureOffset = tempBoard.textureOffset;
		boardGO.renderer.material.mainTextureScale = tempBoard.textureScale;
	}

	public void Sort()
	{
		// Bubble sort that shrinks its range: each pass moves the largest remaining ID past
		// swapPos, and size becomes the last swap position. A pass with no swaps leaves swapPos at
		// 0 and ends the loop.
		long size = board.Length - 1;
		do
		{
			long swapPos = 0;
			for (long i=0; i<size; i++)
			{
				if (board[i].BoardID > board[i+1].BoardID) 
				{
					BoardStats temp = board[i];
					board[i] = board[i+1];
					board[i+1] = temp;
					swapPos = i; 
				}
			}
			size = swapPos;
		}
		while (size>0);
	}
}
