/*
 * Empty MonoBehaviour component with only a parameterless constructor and no fields.
 */
using UnityEngine;

public class CombatStats : MonoBehaviour {
	
	
	public CombatStats () {
	}
}
