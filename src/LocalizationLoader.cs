using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads Resources/Strings.xml, one &lt;string id="StringConsts name"&gt;text&lt;/string&gt; per id, the
/// first time the strings are asked for. The load is synchronous, so once it has succeeded the
/// strings stay loaded.
/// </summary>
public class LocalizationLoader {

	private const string PATH = "Strings";

	public static Dictionary<StringConsts, string> strings;

	public static bool AreStringsLoaded() {
		if(strings == null)
			Load();
		return strings != null;
	}

	private static void Load() {
		TextAsset resource = Resources.Load(PATH) as TextAsset;
		if(resource == null || resource.text.Length == 0) {
			Debug.Log("[ERROR][STRING LOADING] Cannot load the strings");
			return;
		}
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(resource.text);
		Dictionary<StringConsts, string> loaded = new Dictionary<StringConsts, string>();
		foreach(XmlElement e in doc.DocumentElement.GetElementsByTagName("string"))
			loaded[(StringConsts)Enum.Parse(typeof(StringConsts), e.GetAttribute("id"))] = e.InnerText;
		strings = loaded;
	}
}
