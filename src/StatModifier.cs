/*
 * Trigger zone that scales the stats of each enemy-layer car entering it by value, clamped to
 * 0..1.
 */
using UnityEngine;

public class StatModifier : MonoBehaviour
{
	PathFollower2 pf;
	public float value = 1.0f;

	void OnTriggerEnter( Collider c ) {
		if ( c.gameObject.layer == (int)Constants.Layers.Enemy ) {
			pf = ( PathFollower2 ) c.gameObject.GetComponent( typeof( PathFollower2 ));
			pf.MultiplyValues( value );
		}
	}
}
