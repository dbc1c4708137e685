/*
 * Drives a GuiTexture arrow: angle rotates it, and distance fades it from opaque at zero to
 * invisible at or beyond farDistance.
 */
using UnityEngine;

public class ApproachArrow : MonoBehaviour {

	private float _angle;
	private float _distance;
	public float farDistance;

	GuiTexture arrow;
	// Use this for initialization
	void Start () 
	{
		arrow = GetComponent<GuiTexture>();	
	}
	
	public float angle
	{
		get			{return _angle;}
		set			{ _angle = value; arrow.rotation = value; } 
	}
	
	public float distance
	{
		get 		{return _distance;}
		set			
		{
			_distance = value;
			// With farDistance 100, a distance of 25 gives alpha 0.75.
			arrow.color.a = value > farDistance? 0 : (1- value/farDistance);
		}
	}
}
