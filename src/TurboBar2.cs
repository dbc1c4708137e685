/*
 * Draws a fill bar on the Quad. The corners of a skewed rectangle come from dimensions (width and
 * depth) and deformation (skew). Each frame the bar's right edge is placed at the fraction value
 * along the bottom and top edges. So value 0 collapses the bar onto its left edge and 1 fills it.
 */
using UnityEngine;

public class TurboBar2 : MonoBehaviour
{
    public Vector2 dimensions, deformation;
    public float value;

    private Vector3[] limitVertices;
    private Quad q;
		
	public void Start()
    {
        q = GetComponent<Quad>();
        limitVertices = new Vector3[4];
        limitVertices[0] = Vector3.zero;
        limitVertices[1].x = dimensions.x;
        limitVertices[1].y = 0.0f;
        limitVertices[1].z = deformation.y;
        limitVertices[2].x = dimensions.x + deformation.x;
        limitVertices[2].y = 0.0f;
        limitVertices[2].z = dimensions.y + deformation.y;
        limitVertices[3].x = deformation.x;
        limitVertices[3].y = 0.0f;
        limitVertices[3].z = dimensions.y;
    }

    void Update()
    { 
        // Rebuilds the corner array if Update runs before Start; the corners are recomputed every
        // frame so inspector edits show at once.
        if (limitVertices == null || limitVertices.Length < 4)
        {
            Start();
        }
        //Update points
        limitVertices[0] = Vector3.zero;
        limitVertices[1].x = dimensions.x;
        limitVertices[1].y = 0.0f;
        limitVertices[1].z = deformation.y;
        limitVertices[2].x = dimensions.x + deformation.x;
        limitVertices[2].y = 0.0f;
        limitVertices[2].z = dimensions.y + deformation.y;
        limitVertices[3].x = deformation.x;
        limitVertices[3].y = 0.0f;
        limitVertices[3].z = dimensions.y;

        //Update vertices
        q.vertices[0] = limitVertices[0];
        q.vertices[3] = limitVertices[3];
        // Vector3.Lerp clamps value to 0..1; with dimensions (10, 2), deformation (1, 0) and value
        // 0.5, vertex 1 is (5, 0, 0) and vertex 2 is (6, 0, 2).
        q.vertices[1] = Vector3.Lerp(limitVertices[0], limitVertices[1], value);
        q.vertices[2] = Vector3.Lerp(limitVertices[3], limitVertices[2], value);
    }
}
