/*
 * Tuning values read by the movement states. TurboGauge is the live gauge that Turbo drains and
 * Hud shows as a ratio of turboMaxGauge.
 */
using UnityEngine;

public class SpeedStats : MonoBehaviour {
	public float minSpeed;
	public float maxSpeed;
	public float speedIncrease;
	public float speedDecrease;
	
	public float minTurn;
	public float maxTurn;
	
	//turbo
	public float turboIncrease;
	public float turboMaxSpeed;
	public float turboUse;
	public float turboTurn;
	
	public float turboMaxGauge = 100;
	public float minPercentSpeedForLowTrick = 20;
	
	public float startThrust = 8;
	public float timeForStartThrust = 3;
	
	public Vector3 jumpSpeed;
	public float momentumFactor;
	
	public float knockedSpeed;
	public float knockedTurn;
	
	/// <summary>
	/// Turbo.Awake fills this to turboMaxGauge.
	/// </summary>
	public float turboGauge;
}
