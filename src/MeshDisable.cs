/*
 * Trigger that deactivates the linked object when the main character enters.
 */
using UnityEngine;

public class MeshDisable : MonoBehaviour {
	public GameObject mesh;
	
	public void OnTriggerEnter(Collider c) {
		if(c.gameObject.layer == (int)Constants.Layers.MainCharacter) {
			mesh.active = false;
		}
	}
	
}
