using UnityEngine;

/// <summary>
/// The values run in order from 0 to 19 with no gaps. Each trick has a jump value and a landing
/// value that follows it.
/// </summary>
public class CapsConst
{
	// Metallic capsules for CARVING state.
	public const int CAP_CARVINGCENTER = 0;
	public const int CAP_CARVINGLEFT = 1;
	public const int CAP_CARVINGRIGHT = 2;
	
	// Metallic capsules for SPEEDTURN state.
	public const int CAP_SPEEDTURN_CENTER = 3;
	public const int CAP_SPEEDTURN_LEFT = 4;
	public const int CAP_SPEEDTURN_RIGHT= 5;
	
	// Metallic capsules for BALANCING state.
	public const int CAP_BALANCING_LEFT = 6;
	public const int CAP_BALANCING_RIGHT = 7;
	
	// Metallic capsules for SHOVING state.
	public const int CAP_SHOVING_LEFT = 8;
	public const int CAP_SHOVING_RIGHT = 9;
	
	// Metallic capsules for KNOCKDOWN state.
	public const int CAP_KNOCKDOWN_LEFT = 10;
	public const int CAP_KNOCKDOWN_RIGHT= 11;
	
    // Metallic capsules for trick state jump.
    public const int CAP_TRICK_01_JUMP = 12;
    public const int CAP_TRICK_01_LANDING = 13;
    public const int CAP_TRICK_02_JUMP = 14;
    public const int CAP_TRICK_02_LANDING = 15;
    public const int CAP_TRICK_03_JUMP = 16;
    public const int CAP_TRICK_03_LANDING = 17;
    public const int CAP_TRICK_04_JUMP = 18;
    public const int CAP_TRICK_04_LANDING = 19;

	
}
