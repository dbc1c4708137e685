/*
 * Draws the assigned texture over the stored rect on every GUI pass.
 */
using UnityEngine;

public class FakeHud : MonoBehaviour {
	
	public Texture2D fakeHud;
	private Rect rect;
	
	private void OnGUI () {
		GUI.DrawTexture(rect, fakeHud);
	}
	
}
