/*
 * Holds the layer-number enum that trigger scripts compare against collider layers.
 */
using UnityEngine;

public class Constants {
	
	public enum Layers {
		MainCharacter = 8, Enemy = 9, Item = 10, Waypoint = 11, Checkpoint = 12, Track = 13, Terrain = 14
	}
	
}
