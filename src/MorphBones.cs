using UnityEngine;

public partial class Morph : MonoBehaviour {
	
	/// <summary>
	/// Stores each bone's transform and its local position at start, which shake() puts back
	/// before adding its random offsets.
	/// </summary>
	void GetBonesForShaking(){
		size = bonesForShakingGO.Length;
		bonesForShake = new Transform[size];
		originalBonesPositions = new Vector3[size];
		for(int i = 0; i < size; i++){
			bonesForShake[i] = bonesForShakingGO[i].transform;
			originalBonesPositions[i] = bonesForShake[i].localPosition;
		}
	}
}
