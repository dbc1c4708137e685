/*
 * When doSwap is set, Start checks each direct child's renderer and replaces either of two
 * materials with a third. Matching uses the runtime name, which is the source name plus "
 * (Instance)".
 */
using UnityEngine;

public class IsValnolix : MonoBehaviour {
	public Material findThis;
	public Material andThis;
	public Material andChangeItForThisOne;
	public bool doSwap = false;
	
	
	void Start() {
		if(!doSwap) return;
		
		GameObject go;
		int childCount = transform.GetChildCount();
		for(int i=0;i<childCount;i++) {
			go = transform.GetChild(i).gameObject;
			
			if(go.renderer.material.name == findThis.name + " (Instance)" ||
				go.renderer.material.name == andThis.name + " (Instance)") {
					go.renderer.material = andChangeItForThisOne;
				}
				
		}
	}
}
