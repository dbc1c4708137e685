using UnityEngine;

/// <summary>
/// Keeps the first instance as the static one and survives level loads; a later instance removes
/// itself.
/// </summary>
public class IsCytera : MonoBehaviour {
	public bool isCytera = false;
	public static IsCytera instance;
	
	void Awake() {
		
		if (instance == null) {
			instance = this;
		} else {
			Destroy(this);
			return;
		}
		
		DontDestroyOnLoad(this);
	}
}
