/*
 * Shows a count from 0 to 5 as that many visible point textures, laid out diagonally by spaceX and
 * spaceY.
 */
using UnityEngine;

public class StatPoints : MonoBehaviour 
{
	public GuiTexture[] guiPoints;
	public int spaceX;
	public int spaceY;
	
	private int _points;

	void Start () 
	{
		for(int i = 0; i < guiPoints.Length; i++)
		{
			guiPoints[i].x = i*spaceX;
			guiPoints[i].y = i*spaceY;
		}
	}
	
	public int points
	{
		get			{return _points;}
		set			
		{
			// A value of 7 clamps to 5, and a value of 3 shows the first three textures and hides
			// the rest.
			_points = Mathf.Clamp(value, 0, 5); 
			
			for(int i = 0; i < _points; i++) {guiPoints[i].visible = true;}
			for(int i = _points; i < guiPoints.Length; i++) {guiPoints[i].visible = false;}	
		}
	}

	
	
	
}
