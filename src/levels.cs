#pragma warning disable
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

#pragma warning restore
public enum Levels 	
{
	SPLASH,
	MENU,
	LOADER,
	BASE_LEVEL,
	TRACK_1,
	TRACK_2,
	TRACK_3,
	NONE
};
