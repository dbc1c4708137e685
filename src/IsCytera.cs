using UnityEngine;

/// <summary>
/// Keeps the first instance as the static one and survives level loads.
/// </summary>
public class IsCytera : MonoBehaviour {
	public bool isCytera = false;
	public static IsCytera instance;
	
	void Awake() {
		
		if (instance == null) {
			instance = this;
		}
		
		DontDestroyOnLoad(this);
	}
}
