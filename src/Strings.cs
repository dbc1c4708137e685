using UnityEngine;

/// <summary>
/// Turns a StringConsts id into its text. The strings are loaded on the first call; an id with no
/// text gives "" so a label never gets null.
/// </summary>
public class Strings {

	public static string Get(StringConsts id) {
		string text;
		if(LocalizationLoader.AreStringsLoaded() && LocalizationLoader.strings.TryGetValue(id, out text))
			return text;
		return "";
	}
}
