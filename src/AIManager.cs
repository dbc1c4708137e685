/*
 * Switches AI cars between stat profiles according to race distance. On the first Update it
 * collects the StatApplier components on this object, splits them into Beyond and Behind arrays
 * and sorts each by distanceTrigger. From then on, every frame, each applier whose condition holds
 * pushes its stats to its car through PositionManager.instance and SetValues.
 * PositionManager.instance.players must already be filled when this runs.
 */
using System.Collections;
using UnityEngine;

public class AIManager : MonoBehaviour
{
	StatApplier[] statAppliers;
	StatApplier[] statBehind;
	StatApplier[] statBeyond;
	int appliersSize = 0;

	bool ft = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Setup runs once, on the first frame, before the first check.
		if ( ft ) {
			ft = false;
			GetStatsAppliers();
			appliersSize = statAppliers.Length;
		} 
		CheckForAppliers();
	}

	/// <summary>
	/// Both arrays run in ascending distanceTrigger order, so when several appliers for one car
	/// match, the last one applied (the one with the largest trigger) is the one whose values stay.
	/// </summary>
	void CheckForAppliers() {
		for( int i = 0; i < statBeyond.Length; i ++ ) {
			if ( CheckCondition( statBeyond[ i ] ) ) {
				PositionManager.instance.players[ ( int ) statBeyond[ i ].ID ].follow.SetValues( statBeyond[ i ].stats );
			}
		}
		for( int i = 0; i < statBehind.Length; i ++ ) {
			if ( CheckCondition( statBehind[ i ] ) ) {
				PositionManager.instance.players[ ( int ) statBehind[ i ].ID ].follow.SetValues( statBehind[ i ].stats );
			}
		}
	}
	int dt, d2, ptp, pmc;

	PositionManager.Player tempPlayer;
	/// <summary>
	/// Compares waypoint indices. Example: car at 12, main character at 8, so d2 is 4; a Beyond
	/// applier with trigger 3 fires and one with trigger 4 does not. Equal indices never fire.
	/// </summary>
	bool CheckCondition( StatApplier sa ) {
		dt		= sa.distanceTrigger;
		tempPlayer = PositionManager.instance.players[ ( int ) sa.ID ];
		ptp 	= tempPlayer.currentPoint;
		pmc		= PositionManager.instance.MainCharacter.currentPoint;
		d2		= Mathf.Abs( pmc - ptp );
		if ( ptp > pmc && sa.position == StatApplier.TypePosition.Beyond && d2 > dt ) {
			return true;
		}
		if ( ptp < pmc && sa.position == StatApplier.TypePosition.Behind && d2 > dt ) {
			return true;
		}
		return false;
	}

	ArrayList behinds;
	ArrayList beyonds;
	void GetStatsAppliers() {
		Component[] array	= GetComponents( typeof ( StatApplier ));
		int l				= array.Length;

		statAppliers 	= new StatApplier[ l ];
		beyonds 		= new ArrayList();
		behinds 		= new ArrayList();
		for( int i = 0; i < l; i ++ ) {
			statAppliers[ i ] = ( StatApplier ) array[ i ];
			if ( statAppliers[ i ].position == StatApplier.TypePosition.Beyond ) {
				beyonds.Add( statAppliers[ i ]);
			} else {
				behinds.Add( statAppliers[ i ]);
			}
		}

		statBehind 		= ( StatApplier[] ) behinds.ToArray( typeof( StatApplier ));
		statBeyond 		= ( StatApplier[] ) beyonds.ToArray( typeof( StatApplier ));

		Sort( ref statBehind );
		Sort( ref statBeyond );
	}
	/// <summary>
	/// Ascending bubble sort by distanceTrigger; each pass stops at the last swap index, since
	/// everything past it is already in order. Empty and one-element arrays pass through unchanged.
	/// </summary>
	void Sort( ref StatApplier[] array ) {
		int valI, valJ;
		long n = array.Length-1;
		do {
			long newn = 0;
			for( long i=0; i < n; i++) {
				valI = array[ i ].distanceTrigger;
				valJ = array[ i + 1 ].distanceTrigger;
				if ( valI > valJ ) {
					StatApplier tempObject	= array[ i ];
					array[ i ] 				= array[ i + 1 ];
					array[ i + 1 ]			= tempObject;
					newn = i;
				}
			}
			n = newn;
		} while( n > 0 );
	}
}
