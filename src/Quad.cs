/*
 * Builds a single-quad mesh in Awake from the inspector vertices and adds a MeshFilter and
 * MeshRenderer if absent. It then assigns the material. Every normal points up, and mesh colors
 * are set only when the inspector supplied four.
 */
using UnityEngine;

public class Quad : MonoBehaviour {
	public Material material;
	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;
	protected int[] indices;
	protected Vector3[] normals;
	public Vector3[] vertices;
	public Vector2[] uvs;
	public bool adjust;
	public Color[] colors;
	private Mesh mesh = new Mesh();

	protected void Awake() {
		if((meshFilter = GetComponent<MeshFilter>()) == null) {
			meshFilter = gameObject.AddComponent<MeshFilter>();
		}
		
		if((meshRenderer = GetComponent<MeshRenderer>()) == null) {
			meshRenderer = gameObject.AddComponent<MeshRenderer>();
		}
		
		int numVertices = 4;
		int numIndices = 6;
		
		normals = new Vector3[numVertices];
		// The inspector's uvs and colors are kept when they give one per vertex.
		if (uvs == null || uvs.Length != numVertices) {
			uvs = new Vector2[numVertices];
		}
		bool inspectorColors = colors != null && colors.Length == numVertices;
		if (!inspectorColors) {
			colors = new Color[numVertices];
		}
		indices = new int[numIndices];
		
		normals[0] = Vector3.up;
		normals[1] = Vector3.up;
		normals[2] = Vector3.up;
		normals[3] = Vector3.up;
		
		// Two triangles, 0-2-1 and 2-0-3, share the 0-2 diagonal; indices reach 3, so vertices
		// must hold four entries.
		indices[0] = 0;
		indices[1] = 2;
		indices[2] = 1;
		indices[3] = 2;
		indices[4] = 0;
		indices[5] = 3;		
		
		mesh.vertices = vertices;
		mesh.triangles = indices;
		mesh.normals = normals;
		mesh.uv = uvs;
		if (inspectorColors) {
			mesh.colors = colors;
		}
		
		meshFilter.mesh = mesh;
		
		meshRenderer.material = material;
		
		// Adjust is forced true after building, whatever the inspector set.
		this.adjust = true;
	}
}
