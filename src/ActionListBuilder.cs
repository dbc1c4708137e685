/*
 * Saves arrays of Action to an XML file under Assets/Resources and reads them back. A save writes
 * a Caps element holding every cap name as Cap0, Cap1 and so on, then one action element per
 * Action, with its settings and its caps by name. A load rebuilds capList from the Caps element
 * and turns each action's cap names back into indices into it, so Caps must come before the
 * actions. The writer and capList are static fields shared across calls, so saves and loads must
 * not overlap.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using UnityEngine;

public class ActionListBuilder {

	private const string BASE_PATH = "./Assets/Resources/";
	private const string EXTENSION = ".xml";
	
	/// <summary>
	/// Cap names from the last Caps element read; a file without one leaves an earlier load's list
	/// in place.
	/// </summary>
	public static string[] capList;
	
	private static XmlTextWriter writer;
	
	public static void BuildActionXML (string xmlName, Action[] list, string[] currentCaps) {
		
		// Overwrites any file at that path; the finally block closes it even if writing throws.
		writer = new XmlTextWriter (string.Concat(BASE_PATH, xmlName, EXTENSION), Encoding.UTF8);
		try {
			writer.Formatting = Formatting.Indented;
			
			//Sets the xml document
			writer.WriteStartDocument();
			
			//the root
			writer.WriteStartElement ("ActionList");
			//Write Caps
			BuildCapList (currentCaps);
			//Write the actions list
			BuildActionList (list, currentCaps);
			
			//close root element
			writer.WriteEndElement();
			
			//Write the document end
			writer.WriteEndDocument();
		} finally {
			writer.Close();
		}
		
	}
	
	//Builds the action list
	private static void BuildActionList (Action[] list, string[] currentCaps) {
		
		
		for (int i = 0; i < list.Length; i++) {
			writer.WriteStartElement ("action");
				// The clip name is stored as name, and the loader fills both name and animName
				// from it, so Action.name itself is not saved.
				writer.WriteAttributeString ("name", list[i].animName);
				writer.WriteAttributeString ("wrapMode", list[i].wrapMode.ToString());
				writer.WriteAttributeString ("speedMin", list[i].speedMin.ToString());
				writer.WriteAttributeString ("speedMax", list[i].speedMax.ToString());
				writer.WriteAttributeString ("dirMin", list[i].dirMin.ToString());
				writer.WriteAttributeString ("dirMax", list[i].dirMax.ToString());
				writer.WriteAttributeString ("dirMin2", list[i].dirMin2.ToString());
				writer.WriteAttributeString ("dirMax2", list[i].dirMax2.ToString());
				
				writer.WriteAttributeString ("crossFadeT", list[i].crossFadeT.ToString());
				writer.WriteAttributeString ("followSteps", list[i].followSteps.ToString());
				writer.WriteAttributeString ("lockBones", list[i].lockBones.ToString());
				writer.WriteAttributeString ("playSpeed", list[i].playSpeed.ToString());
				writer.WriteAttributeString ("playInReverse", list[i].playInReverse.ToString());
				
				writer.WriteAttributeString ("isInterpolated", list[i].isInterpolated.ToString());
				if (list[i].interpolationRoot != null) {
					// Stored as a Resources path, which the loader passes to Resources.Load; with
					// no root the attribute is left out.
					writer.WriteAttributeString ("interpolationRoot", "Interpolation/Player/" + list[i].interpolationRoot.name);
				}
				writer.WriteAttributeString ("minMovementX", list[i].minMovementX.ToString());
				writer.WriteAttributeString ("maxMovementX", list[i].maxMovementX.ToString());
				
				if (list[i].capsOnIndex != null) {
					for (int j = 0; j < list[i].capsOnSize; j++) {
						// Caps are saved by name as capsOn0, capsOn1 and so on; each stored index
						// must be a valid position in currentCaps.
						writer.WriteAttributeString ("capsOn"+j, currentCaps[list[i].capsOnIndex[j]]);
					}
				}
				if (list[i].capsOffIndex != null) {
					for (int j = 0; j < list[i].capsOffSize; j++) {
						writer.WriteAttributeString ("capsOff"+j, currentCaps[list[i].capsOffIndex[j]]);
					}
				}
			writer.WriteEndElement();
		}
	}
	private static void BuildCapList (string[] currentCaps) {

		// With null caps no Caps element is written.
		if (currentCaps != null) {
			writer.WriteStartElement("Caps");
			
			for (int i = 0; i < currentCaps.Length; i++) {
				writer.WriteAttributeString ("Cap"+i, currentCaps[i]);
			}
			
			writer.WriteEndElement();
		} else {
			Debug.LogWarning("How comes that Caps are empty??");
			return;
		}
		
		
	}
	
	
	public static Action[] LoadActionList (string path) {
		XmlTextReader reader;

		// In the editor the file is read from disk, adding the prefix and .xml when missing, so
		// "levelA" becomes ./Assets/Resources/levelA.xml. In a build it goes through
		// Resources.Load with the path as given.
		if (Application.isEditor) {
			if (!path.StartsWith(BASE_PATH)) {
				path = string.Concat(BASE_PATH, path);
			}
			if (!path.EndsWith(EXTENSION)) {
				path += EXTENSION;
			}
	
			try {
				reader = new XmlTextReader (File.OpenRead(path));
			} catch {
				Debug.LogWarning(string.Concat("Something's wrong with the file path of the XML to load, bad path: ", path));
				return null;
			}
		} else {

			Debug.Log("LOAD FROM RESOURCES: " + path);
			//load the strings 
			TextAsset resource  = Resources.Load(path) as TextAsset ;		
			
			Debug.Log("HOLA!!!");
			Debug.Log("resource == null? " + (resource == null));
			if (resource == null || resource.bytes.Length == 0) 
			{
				Debug.Log ("[ERROR][STRING LOADING] Cannot load the strings");
				return null;
			}
			//Transform into a stream
			MemoryStream stream = new MemoryStream( resource.bytes );
			Debug.Log("ta " + resource.bytes);
			reader = new XmlTextReader(stream);
			Debug.Log("ms: " + reader);
		}
		reader.XmlResolver = null;
		

		
		ArrayList resultList = new ArrayList();
		
		// Disposing the reader closes the file even when a malformed element throws.
		using (reader)
		while (reader.Read()) {
			XmlNodeType nType = reader.NodeType;
			if (nType == XmlNodeType.Element) {
				
				//Get caps
				if (string.Compare(reader.Name, "Caps", true) == 0) {
					Hashtable capsAtts = getAtts(reader);
					// AttributeCount still gives the element's count while the reader sits on an
					// attribute.
					capList = new string[reader.AttributeCount];
					for (int i = 0; i < reader.AttributeCount; i++) {
						capList[i] = capsAtts["Cap"+i].ToString();
					}			
				}
				
				// After the Caps branch, getAtts has left the reader on an attribute, so
				// reader.Name is an attribute name such as Cap2, which never equals action.
				if (string.Compare(reader.Name, "action", true) == 0) {
					Hashtable atts = getAtts (reader);
					Action action = new Action();
					// Clear allocates the 100-slot index arrays that the cap loops below write
					// into.
					action.Clear();
					action.name = atts["name"] as string;
					action.animName = atts["name"] as string;
					
					// A missing wrapMode attribute throws here, while missing numeric or boolean
					// attributes become 0 or false through Convert.
					action.wrapMode = (WrapMode)Enum.Parse(action.wrapMode.GetType(), atts["wrapMode"].ToString());
					action.speedMin = Convert.ToSingle(atts["speedMin"]);
					action.speedMax = Convert.ToSingle(atts["speedMax"]);
					action.dirMin = Convert.ToSingle(atts["dirMin"]);
					action.dirMax = Convert.ToSingle(atts["dirMax"]);
					action.dirMin2 = Convert.ToSingle(atts["dirMin2"]);
					action.dirMax2 = Convert.ToSingle(atts["dirMax2"]);
					
					action.crossFadeT = Convert.ToSingle(atts["crossFadeT"]);
					action.followSteps = Convert.ToBoolean(atts["followSteps"]);
					action.lockBones = Convert.ToBoolean(atts["lockBones"]);
					action.playInReverse = Convert.ToBoolean(atts["playInReverse"]);
					action.playSpeed = Convert.ToSingle(atts["playSpeed"]);
					
					action.isInterpolated = Convert.ToBoolean(atts["isInterpolated"]);
					try {
					action.interpolationRoot = (GameObject)Resources.Load(Convert.ToString(atts["interpolationRoot"]), typeof(GameObject));
					} catch {}
					action.minMovementX = Convert.ToSingle(atts["minMovementX"]);
					action.maxMovementX = Convert.ToSingle(atts["maxMovementX"]);
					
					// Reads capsOn0, capsOn1 and so on until a number is missing or a name is not
					// in capList, which ends the list there. Example: capList Idle, Run, Jump with
					// capsOn0=Run and capsOn1=Jump gives indices 1 and 2 and capsOnSize 2.
					int capsOnCounter = 0;
					object capsOn = atts["capsOn" + capsOnCounter];
					while (capsOn != null) {
						bool capsOnFound = false;
						for (int i = 0; i < capList.Length; i++) {
							if (capsOn.ToString() == capList[i]) {
								action.capsOnIndex[capsOnCounter] = i;
								action.capsOnSize++;
								capsOn = atts["capsOn" + ++capsOnCounter];
								capsOnFound = true;
								break;
							}
						}					
						if (!capsOnFound) {
							break;
						}
					}
					int capsOffCounter = 0;
					object capsOff = atts["capsOff" + capsOffCounter];
					while (capsOff != null) {
						bool capsOffFound = false;
						for (int i = 0; i < capList.Length; i++) {
							if (capsOff.ToString() == capList[i]) {
								action.capsOffIndex[capsOffCounter] = i;
								action.capsOffSize++;
								capsOff = atts["capsOff" + ++capsOffCounter];
								capsOffFound = true;
								break;
							}
						}					
						if (!capsOffFound) {
							break;
						}
					}
					
					
					resultList.Add(action);
				}
			}
		}
		reader.Close();
		
		Action[] res = resultList.ToArray (typeof (Action)) as Action[];
		return res;
	}
	
	public static void BuildCapsEnum() {
	}
	
	/// <summary>
	/// Returns null for an element without attributes; otherwise the reader is left on the last
	/// attribute.
	/// </summary>
	private static Hashtable getAtts (XmlTextReader textReader ) {
		Hashtable atts = new Hashtable();
		
		if ( textReader.HasAttributes ) {
			atts.Clear();
			for ( int i=0; i<textReader.AttributeCount; i++ ) {
				textReader.MoveToAttribute(i);
				atts.Add(textReader.Name, textReader.Value);
			}
			
			return atts;
		}
		return null;
	}
	
}
