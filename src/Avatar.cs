/*
 * Supplies ActionMatcher's actions through IAvatar, replacing the list on Awake with those loaded
 * from actionListPath; if loading fails, the existing list is kept.
 */
using UnityEngine;
using System;

using System.Collections.Generic;

public class Avatar : MonoBehaviour, IAvatar {

	public List<Action> actionList;
	public string actionListPath;

	public int GetActionCount () {
		return actionList.Count;
	}

	public Action GetAction (int idx) {
		return actionList[idx];
	}

	public void Awake () {
		Action[] tmp = ActionListBuilder.LoadActionList(actionListPath);

		//Transform to generic list
		if (tmp != null) {
		
			actionList = new List<Action>();

			for (int i = 0; i < tmp.Length; i++) {

				Action a = new Action();

				//Assign CapsOff
				Action.Copy(tmp[i], a);

				// Loaded actions carry caps only as index arrays, so these are widened to long and
				// added to the Caps objects that matching checks.
				long[] l = new long[a.capsOffSize];
				for (int j = 0; j < a.capsOffSize; j++) {
					l[j] = a.capsOffIndex[j];
				}
				a.capsOff.Add(l);

				//Assign capsOn
				l = new long[a.capsOnSize];
				for (int j = 0; j < a.capsOnSize; j++) {
					l[j] = a.capsOnIndex[j];
				}
				a.capsOn.Add(l);
				
				actionList.Add(a);
			}
		}
	}
}
