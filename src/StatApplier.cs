/*
 * Holds one stat profile for the car with the matching ID. Awake picks the Pro or Amateur
 * aggression from the difficulty level, clamps every value to 0..1 and packs them into stats in
 * AIStats order. AIManager copies that array onto the car when the car is more than
 * distanceTrigger waypoints Behind or Beyond the main character.
 */
using UnityEngine;

public class StatApplier : MonoBehaviour
{
	public PositionManager.PlayerID ID;
	float 			Agresivity;
	public float 	AgresivityPro = 0.5f, AgresivityAmateur = 0.5f;
	public float 	CurveAccuracy = 0.5f;
	public float 	CheckCurveAccuracy = 0.5f;
	public float 	TurboAccuracy = 0.5f;
	public float 	MaxSpeedAccuracy = 0.5f;
	public float 	ShoveAccuracy = 0.5f;
	[HideInInspector]
	public float[] 	stats;
	public int 		distanceTrigger = 1;
	public 	enum TypePosition 
	{
		Behind, Beyond
	}
	public	TypePosition	position;
	
	void Awake() {
		// Any level other than Amateur uses the Pro value.
		if ( GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Amateur ) {
			Agresivity = AgresivityAmateur;
		} else {
			Agresivity = AgresivityPro;
		}

		Agresivity = Mathf.Clamp01( Agresivity );
		CurveAccuracy = Mathf.Clamp01( CurveAccuracy );
		CheckCurveAccuracy = Mathf.Clamp01( CheckCurveAccuracy );
		TurboAccuracy = Mathf.Clamp01( TurboAccuracy );
		MaxSpeedAccuracy = Mathf.Clamp01( MaxSpeedAccuracy );
		ShoveAccuracy = Mathf.Clamp01( ShoveAccuracy );

		stats 				= new float[ AIStats.Total ];
		stats[ AIStats.ShoveAccuracy ] 	= ShoveAccuracy;
		stats[ AIStats.Agresivity ]		= Agresivity;
		stats[ AIStats.CurveAccuracy ]		= CurveAccuracy;
		stats[ AIStats.CheckCurveAccuracy ]	= CheckCurveAccuracy;
		stats[ AIStats.TurboAccuracy ]	= TurboAccuracy;
		stats[ AIStats.MaxSpeedAccuracy ] = MaxSpeedAccuracy;
	}
}
