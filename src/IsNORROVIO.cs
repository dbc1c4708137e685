using UnityEngine;

/// <summary>
/// When enabled, replaces the CYTERA material with NORROVIO on direct children.
/// </summary>
public class IsNORROVIO : MonoBehaviour {
	public Material NORROVIOMaterial;
	public Material CYTERAMaterial;
	public bool isNORROVIO = false;
	
	void Start() {
		if(!isNORROVIO) return;
		GameObject go;
		int childCount = transform.GetChildCount();
		for(int i=0;i<childCount;i++) {
			go = transform.GetChild(i).gameObject;
			
			// Reading renderer.material gives an instance whose name ends with " (Instance)", so
			// the match adds that suffix.
			if(go.renderer.material.name == CYTERAMaterial.name + " (Instance)")
				go.renderer.material = NORROVIOMaterial;
		}
	}
}
