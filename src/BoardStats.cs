using UnityEngine;
public class BoardStats : MonoBehaviour
{   
    public enum BalanceType //Balance depends on mass, the heavier a board, the less balance in air skew it gives you.
    {
        /// <summary>
        /// Lower values mean heavier boards with less air skew, per the note above.
        /// </summary>
        HIGH = 3,
        MEDIUM = 5 ,
        LOW = 8
    }

    public enum BoardType
    {
        Amateur,
        Pro
    }
    /// <summary>
    /// Identifies which board these settings belong to.
    /// </summary>
    public GameInfo.Boards BoardID;

    public float MaxSpeed;
    public float Accel;
    public float turboIncrease;
    public float turboMaxSpeed;
    public float turboUse;
    public float MaxTurboTotal;
    public BalanceType balanceType;

    public BoardType boardType;
    public Vector2 textureOffset;
    public Vector2 textureScale;

    public float turnMultiplier;
    public float turnOffsetMin;
    public float turnOffsetMax;

    public string BoardName;
}
