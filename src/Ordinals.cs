/*
 * Supplies ordinal suffix strings by position. Awake fills one empty string per entry; Update
 * swaps in the localized text once loading reports ready, and does so only once.
 */
using UnityEngine;

public class Ordinals : MonoBehaviour
{
	public static Ordinals instance;
	public StringConsts[] ordinals;
	
	[HideInInspector] public string[] strings;
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		
		// Empty placeholders keep Hud's index into strings valid before localization finishes.
		strings = new string[ordinals.Length];
		for (int i = 0; i < ordinals.Length; ++i)
		{
			strings[i] = "";
		}
	}
	
	bool m_IsStringSet;
	
	void Update()
	{
		if (!m_IsStringSet &&
			LocalizationLoader.AreStringsLoaded())
		{
			strings = new string[ordinals.Length];
			for (int i = 0; i < ordinals.Length; ++i)
			{
				strings[i] = Strings.Get(ordinals[i]);
				Debug.Log(strings[i]);
			}
			
			m_IsStringSet = true;
		}
	}
}
