/*
 * Layer-number enum matching Constants.Layers, with 13 named TileTrack instead.
 */
using UnityEngine;

public class Layer {
	public enum GameLayer {
		MainCharacter = 8,
		Enemy = 9,
		Item = 10,
		Waypoint = 11,
		Checkpoint = 12,
		TileTrack = 13,
		Terrain = 14
	}
}
