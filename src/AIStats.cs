/*
 * Index constants into the six-entry stat arrays of StatApplier and PathFollower2; Total is the
 * array length.
 */
using UnityEngine;

public class AIStats
{
	public  static int Agresivity 		    = 0;
	public  static int CurveAccuracy        = 1;
	public  static int CheckCurveAccuracy   = 2;
	public  static int TurboAccuracy        = 3;
	public  static int MaxSpeedAccuracy     = 4;
	public  static int ShoveAccuracy 		= 5;
	public	static int Total				= 6;
	
	public AIStats()
	{
	}
}
