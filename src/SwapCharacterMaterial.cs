/*
 * On enable, sets the shared material to the first skin for MainCharacter01 and the second
 * otherwise.
 */
using UnityEngine;

public class SwapCharacterMaterial : MonoBehaviour {
	public Material player1Skin;
	public Material player2Skin;

	void OnEnable () {
		if(GameInfo.currentMainCharacter == GameInfo.MainCharacterType.MainCharacter01)
			renderer.sharedMaterial = player1Skin;
		else
			renderer.sharedMaterial = player2Skin;
	}
}
