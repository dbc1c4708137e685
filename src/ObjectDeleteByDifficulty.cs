/*
 * On Awake at Amateur difficulty, destroys every listed object, skipping null entries; other
 * levels keep all.
 */
using UnityEngine;

public class ObjectDeleteByDifficulty : MonoBehaviour {
	public GameObject[] deletables;
	
	void Awake() {
		if(GameInfo.currentDifficultyLevel == GameInfo.DifficultyLevel.Amateur) {
			for(int i=0; i < deletables.Length; i++) {
				if(deletables[i] != null)
					Destroy(deletables[i]);
			}
		}
	}
}
