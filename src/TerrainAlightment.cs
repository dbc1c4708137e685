/*
 * Editor tool that shapes a Terrain to fit meshes. Ticking process maps each vertex of the meshes
 * on GOs to world space and writes its height into the heightmap sample at the truncated x/z
 * index. It marks that sample fixed and can optionally smooth the unfixed samples around fixed
 * ones. The previous heights are saved first so undo can restore them, while clear flattens
 * everything to zero. Start collects the meshes and must run before process.
 */
using UnityEditor;
using UnityEngine;

[ExecuteInEditMode]
public class TerrainAlightment : MonoBehaviour
{
    /// <summary>
    /// Used as a sign on Vector3.up for the gizmo rays: DOWN casts along -up.
    /// </summary>
    public enum Direction
    {
        DOWN = -1,
        UP = 1
    }
    
    public bool process = false;
    public bool clear = false;
    public bool undo = false;
    public bool useAntialiasTerrain = false;
    public bool drawGizmos = false;
    public bool drawRays = false;
    /// <summary>
    /// Added to every vertex height before normalizing; with a terrain 600 high, 0.5 adds about
    /// 0.00083 to the stored value.
    /// </summary>
    public float heightError = 0.5f;
    public float heightFactor;
    /// <summary>
    /// Recursion depth for smoothing: 5 reaches samples up to three steps from a fixed one, and 1
    /// smooths nothing.
    /// </summary>
    public int recursiveFactor = 5;
    public int pass=1;
    public float initDistance = 1.0f;
    public float distance = 10;
    public Direction direction = Direction.DOWN;
    
    /// <summary>
    /// The gizmo raycasts hit only the Terrain layer.
    /// </summary>
    private int layerMask = 1 << (int)Constants.Layers.Terrain;
    public Terrain terrain;
    public GameObject[] GOs;
    private Mesh[] meshes;
    private MeshFilter mf;
    private RaycastHit raycastHit;
    private Vector3[] v3s;
    private int meshCount;
    private int vertexCount;

    /// <summary>
    /// Indexed [z row, x column], as GetHeights and SetHeights lay out the heightmap.
    /// </summary>
    private float[,] heights;
    private float[,] undoHeights;

    private int terrainWidth;

    private Vector3 terrainSize;
    private float terrainWidthUnit;

    /// <summary>
    /// Samples written from vertices; smoothing never changes them.
    /// </summary>
    private bool[,] unMovable;
    
    private void Awake()
    {

    }

    private void Start()
    {
        int n = GOs.Length;
        meshes = new Mesh[n];
        for (int i = 0; i < n; ++i)
        {
            mf = (MeshFilter)GOs[i].GetComponent(typeof(MeshFilter));
            // sharedMesh reads the vertices without creating a per-object mesh copy; each GO needs
            // a MeshFilter.
            meshes[i] = mf.sharedMesh;
        }
        meshCount = meshes.Length;
    }




    private void Update() 
    {
        if (process && Application.isEditor)
        {
            process = false;
			ProcessMeshes();
		}
        
        if (clear && Application.isEditor)
        {
            clear = false;
			ClearTerrain();
		}

        if (undo && Application.isEditor)
        {
            undo = false;
            Undo();
        }
	}

    private void ClearTerrain()
    {
        // Sized width by width, so a square heightmap is assumed; undoHeights is untouched, so
        // undo after clear restores the heights from before the last process.
        heights = new float[terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapWidth];
        if (unMovable == null)
        {
            unMovable = new bool[terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapWidth];
        }
        int width = terrain.terrainData.heightmapWidth;
        int height = terrain.terrainData.heightmapHeight;

        for (int i = 0; i < width; ++i)
        {
            for (int j = 0; j < height; ++j)
            {
                heights[i, j] = 0;
                unMovable[i, j] = false;
            }
        }

        terrain.terrainData.SetHeights(0, 0, heights);
    }

    private void Undo()
    {
        // Restores the heights saved by the last process; before any process there is nothing to restore.
        if (undoHeights != null)
        {
            terrain.terrainData.SetHeights(0, 0, undoHeights);
        }
    }

    private void ProcessMeshes()
    {
        heights = terrain.terrainData.GetHeights(0, 0, terrain.terrainData.heightmapWidth, terrain.terrainData.heightmapHeight);
        // A separate copy, so later edits to heights leave the undo snapshot as it was.
        undoHeights = (float[,])heights.Clone();

        terrainWidth = terrain.terrainData.heightmapWidth;

        terrainSize = terrain.terrainData.size;

        // World units between heightmap samples; 1000 wide over the 512 gaps of 513 samples gives
        // about 1.95.
        terrainWidthUnit = terrainSize.x / ((float)terrainWidth - 1);

        // Rebuilt on each process so fixed marks from earlier runs do not carry over.
        unMovable = new bool[terrainWidth, terrainWidth];

        float height;

        Vector3 p,op;

        for (int i = 0; i < meshCount; ++i)
        {
            v3s = meshes[i].vertices;
            vertexCount = v3s.Length;
            for (int j = 0; j < vertexCount; ++j)
            {
                
                p = GetPoint(i, j);
                op = FindPointInTerrain(p);

                // Height relative to the terrain base, plus heightError, then divided by the
                // terrain's world height to get the 0..1 range SetHeights uses.
                height = p.y - terrain.transform.position.y;
                // Every vertex must lie over the terrain: with the terrain at x 0 and a unit of
                // 1.95, a vertex at x 10 gives column 5, and one outside gives an index out of
                // range.
                heights[(int)op.y, (int)op.x] = (height+heightError)/terrainSize.y;
                unMovable[(int)op.y, (int)op.x] = true;
            }
        }

        if (useAntialiasTerrain)
        {
            // Each pass smooths again over the already smoothed heights.
            for (int i = 0; i < pass; ++i)
            {
                AntialiasTerrain();
            }
        }
        terrain.terrainData.SetHeights(0, 0, heights);
    }

    private Vector2 FindPointInTerrain(Vector3 point)
    {
        Vector2 v = Vector2.zero;
        // Converts world x/z into a fractional sample index relative to the terrain's corner.
        v.x = (point.x - terrain.transform.position.x) / terrainWidthUnit;
        v.y = (point.z - terrain.transform.position.z) / terrainWidthUnit;
        return v;
    }

    private Vector3 GetPoint(int i, int j)
    {
        // Reads v3s, which the caller must have filled with mesh i's vertices.
        return GOs[i].transform.TransformPoint(v3s[j]);
    }

    private void AntialiasTerrain()
    {
        // i holds the width; j walks rows and k columns.
        for (int i = terrainWidth, j = 0; j < i; ++j)
        {
            for (int k = 0; k < i; ++k)
            {
                if (unMovable[j, k])
                {
                    ProcessHeight(j, k, recursiveFactor);
                }
            }
        }
    }

    private void ProcessHeight(int i, int j, int rf)
    {
        if (i >= terrainWidth || j >= terrainWidth)
        {
            return;
        }
        if (i < 0 || j < 0)
        {
            return;
        }

        --rf;
        if (rf == 0)
        {
            return;
        }

        // Border samples are skipped because the 3×3 average needs all eight neighbours.
        if (!unMovable[i, j] && i > 0 && j > 0 && i < terrainWidth - 1 && j < terrainWidth - 1)
        {
            // The 3×3 mean is written in place, so neighbours processed later already see smoothed
            // values.
            heights[i, j] = (heights[i, j]+
                            heights[i - 1, j - 1]+
                            heights[i, j - 1]+
                            heights[i + 1, j - 1]+
                            heights[i + 1, j]+
                            heights[i + 1, j + 1]+
                            heights[i, j + 1]+
                            heights[i - 1, j + 1]+
                            heights[i - 1, j  ])/9.0f;
            
            // A heightFactor of 0.1 raises each averaged sample by 10%; 0 keeps the plain mean.
            heights[i, j] *= (1+heightFactor);
            
        }
        // Every call recurses into all eight neighbours, so paths overlap; with recursiveFactor 5
        // one fixed sample causes 4681 calls and 585 averagings.
        ProcessHeight(i + 1, j + 1, rf);
        ProcessHeight(i - 1, j - 1, rf);
        ProcessHeight(i, j + 1, rf);
        ProcessHeight(i + 1, j, rf);
        ProcessHeight(i - 1, j, rf);
        ProcessHeight(i, j - 1, rf);
        ProcessHeight(i - 1, j + 1, rf);
        ProcessHeight(i + 1, j - 1, rf);
    }

    private Vector3 v3;
    public void OnDrawGizmos()
    {
        if (!Application.isEditor)
        {
            return;
        }
        if (!drawGizmos)
        {
            return;
        }

        if (meshes == null)
        {
            // OnDrawGizmos can run in edit mode before Start, so Start is called to build the mesh
            // list.
            Start();
        }
        for (int i = 0; i < meshCount; ++i)
        {
            v3s = meshes[i].vertices;
            vertexCount = v3s.Length;
            for (int j = 0; j < vertexCount; ++j)
            {
                v3 = GOs[i].transform.TransformPoint(v3s[j]);
                Gizmos.color = Color.green;
                Gizmos.DrawSphere(v3, 0.1f);

                Gizmos.color = Color.red;
                if (drawRays)
                {
                    Gizmos.DrawRay(v3, Vector3.up * distance*((int)direction));
                }
                // Casts from each vertex along direction for up to distance units, and marks the
                // terrain hit in blue.
                if (Physics.Raycast(GetPoint(i, j), Vector3.up * ((int)direction), out raycastHit, distance, layerMask))
                {
                    v3 = raycastHit.point;
                    Gizmos.color = Color.blue;
                    Gizmos.DrawSphere(v3, 0.2f);
                }
            }
        }
	}
}
