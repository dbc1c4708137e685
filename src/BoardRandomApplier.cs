/*
 * In Start, picks one of six horizontal texture offsets at random and sets a texture scale of 1 by
 * 2.
 */
using UnityEngine;

public class BoardRandomApplier : MonoBehaviour {
	float [] offsetX = {0f, 0.16666f, 0.33333f, 0.5f, 0.66666f, 0.83333f}; 
	// Use this for initialization
	void Start () {
		
		int rand = Random.RandomRange(0, offsetX.Length);
		
		gameObject.renderer.material.mainTextureOffset = new Vector2(offsetX[rand], 0f);
		
		gameObject.renderer.material.mainTextureScale = new Vector2(1f, 2f);
	}
}
