/*
 * Holds one animation rule: the clip to play, the speed and relative-direction ranges where it
 * applies, the caps that must be on or off, playback settings and optional interpolation data. Cap
 * requirements live twice, as Caps objects and as index arrays with sizes. The XML loader fills
 * and writes only the index arrays, and Copy carries only those, so Avatar builds the Caps objects
 * from them afterwards.
 */
using UnityEngine;

[System.Serializable]
public class Action {

	public string name = string.Empty;
	public string animName = string.Empty;
	public Caps capsOn;
	public Caps capsOff;
	public WrapMode wrapMode = WrapMode.Once;
	public float speedMin = 0;
	public float speedMax = 255;
	public float dirMin = -180;
	public float dirMax = 180;
	/// <summary>
	/// With dirMin2 above dirMax2 (1 and 0 here), the second direction range matches no angle,
	/// because the matcher needs dirMin2 &lt;= angle &lt;= dirMax2.
	/// </summary>
	public float dirMin2 = 1;
	public float dirMax2 = 0;
	public float crossFadeT = .3f;
	public bool followSteps = true;
	public bool lockBones = false;
	public bool playInReverse = false;
	public float playSpeed = 1;

	/// <summary>
	/// Positions into the list of cap names; only the first capsOnSize entries count.
	/// </summary>
	public int[] capsOnIndex;
	public int capsOnSize = 0;
	public int[] capsOffIndex;
	public int capsOffSize = 0;
	public bool capsOnFoldout = false;
	public bool capsOffFoldout = false;

	public bool editMode = false;
	public int index = 0;

    public static Action None;

	public bool isInterpolated = false;
	public float minMovementX = 0f;
	public float maxMovementX = 0f;
	public GameObject interpolationRoot;
	public Transform[] interpolationTransforms;

	public Action () {
		capsOn = new Caps();
		capsOff = new Caps();
	}

	public void Clear() {
		name = string.Empty;
		animName = string.Empty;
		capsOn.Clear();
		capsOff.Clear();
		wrapMode = WrapMode.Once;
		speedMin = 0;
		speedMax = 0;
		dirMin = -180;    //The angle range positives
		dirMax = 180;
		dirMin2 = 1;      //In case you want to trigger in the middle, use this two values, otherwise, set them negative
		dirMax2 = 0;
		crossFadeT = .3f;
		followSteps = true;
		playInReverse = false;
		playSpeed = 1;
		// Room for 100 cap indices, which the XML loader writes into by position; a 101st cap
		// throws IndexOutOfRangeException.
		capsOnIndex = new int[100];
		capsOffIndex = new int[100];
		editMode = false;
	}

	public static void Copy(Action original, Action copycat) {
		copycat.name = original.name;
		copycat.animName = original.animName;
		copycat.wrapMode = original.wrapMode;
		copycat.speedMin = original.speedMin;
		copycat.speedMax = original.speedMax;
		copycat.dirMin = original.dirMin;
		copycat.dirMax = original.dirMax;
		copycat.dirMin2 = original.dirMin2;
		copycat.dirMax2 = original.dirMax2;
		copycat.crossFadeT = original.crossFadeT;
		copycat.followSteps = original.followSteps;
		copycat.lockBones = original.lockBones;
		copycat.playInReverse = original.playInReverse;
		copycat.playSpeed = original.playSpeed;
		copycat.capsOnSize = original.capsOnSize;
		copycat.capsOffSize = original.capsOffSize;
		copycat.isInterpolated = original.isInterpolated;
		copycat.interpolationRoot = original.interpolationRoot;
		copycat.maxMovementX = original.maxMovementX;
		copycat.minMovementX = original.minMovementX;

		// Indices are copied up to the stored size. A missing target array is allocated at the
		// source's length, while a missing source array logs one warning per expected slot.
		for (int i = 0; i < original.capsOnSize; i++) {
			if (original.capsOnIndex != null) {
				if (copycat.capsOnIndex == null) {
					copycat.capsOnIndex = new int[original.capsOnIndex.Length];
				}
				copycat.capsOnIndex[i] = original.capsOnIndex[i];
			} else {
				Debug.LogWarning("The field number " + (i+1) + " of 'Caps On' is empty");
			}			
		}
		for (int i = 0; i < original.capsOffSize; i++) {
			if (original.capsOffIndex != null) {
				if (copycat.capsOffIndex == null) {
					copycat.capsOffIndex = new int[original.capsOffIndex.Length];
				}
				copycat.capsOffIndex[i] = original.capsOffIndex[i];
			} else {
				Debug.LogWarning("The field number " + (i+1) + " of 'Caps Off' is empty");
			}			
		}
	}
}
