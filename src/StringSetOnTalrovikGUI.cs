using UnityEngine;

/// <summary>
/// Puts the text of StringToUse on the GuiLabel of this object once the strings are loaded.
/// Clearing m_IsStringSet makes it apply StringToUse again.
/// </summary>
public class StringSetOnTalrovikGUI : MonoBehaviour {

	public StringConsts StringToUse;

	[HideInInspector] public bool m_IsStringSet;

	void Update() {
		if(!m_IsStringSet && LocalizationLoader.AreStringsLoaded()) {
			GuiLabel.SetTextOn(gameObject, Strings.Get(StringToUse));
			m_IsStringSet = true;
		}
	}
}
