/*
 * Draws a turbo gauge by reshaping a Quad's vertices. Each Update rebuilds the four corners of a
 * skewed rectangle from dimensions and deformation. The right edge is then interpolated toward
 * those corners by value, so 0 gives a zero-width bar and 1 the full shape. Near full, the
 * material switches to barFull.
 */
using UnityEngine;

public class TurboBar : MonoBehaviour {
	
	public Vector2 dimensions;
	public Vector2 deformation;
	
	// from 0 to 1.
	public float value;
	
	Vector3[] limitVertices;
	Quad q;
	
	public Material barFull;
	public Material oldMat;
	
	// Use this for initialization
	void Start () {
		
		q = GetComponent<Quad>();
		
		limitVertices = new Vector3[4];
		limitVertices[0] = Vector3.zero;
		
		limitVertices[1].x = dimensions.x;
		limitVertices[1].y = 0;
		limitVertices[1].z = deformation.y;
		
		limitVertices[2].x = dimensions.x + deformation.x;
		limitVertices[2].y = 0;
		limitVertices[2].z = dimensions.y + deformation.y;
		
		limitVertices[3].x = deformation.x;
		limitVertices[3].y = 0;
		limitVertices[3].z = dimensions.y;

	}
	
	// Update is called once per frame
	void Update () {
	
		if(limitVertices == null || limitVertices.Length < 4)
		{
			Start();
		}
		
		limitVertices[0] = Vector3.zero;
		
		limitVertices[1].x = dimensions.x;
		limitVertices[1].y = 0;
		limitVertices[1].z = deformation.y;
		
		limitVertices[2].x = dimensions.x + deformation.x;
		limitVertices[2].y = 0;
		limitVertices[2].z = dimensions.y + deformation.y;
		
		limitVertices[3].x = deformation.x;
		limitVertices[3].y = 0;
		limitVertices[3].z = dimensions.y;
		
		
		
		q.vertices[0] = limitVertices[0];
		q.vertices[3] = limitVertices[3];
		
		
		// Example: value 0.5 puts vertex 1 halfway from corner 0 to corner 1, and vertex 2 halfway
		// from corner 3 to corner 2.
		q.vertices[1] = Vector3.Lerp(limitVertices[0], limitVertices[1], value);
		q.vertices[2] = Vector3.Lerp(limitVertices[3], limitVertices[2], value);
		
		if(barFull != null)
		{
			// Above 0.98 counts as full; otherwise oldMat is restored. The swap happens only when
			// barFull is set.
			if(value > 0.98f)
			{
				this.renderer.material = barFull;
			}
			else
			{
				this.renderer.material = oldMat;	
			}
		}
	}
}
