/*
 * Editor tool. Ticking generate clones this whole object as "Track Colliders" at the same position
 * and rotation. It then adds a MeshCollider to each direct child of the clone, optionally setting
 * that child's local scale to meshSize. Ticking clear destroys the clone. The original object is
 * left unchanged, and only the most recent clone is held in copy.
 */
using UnityEditor;
using UnityEngine;

[ExecuteInEditMode]
public class GenerateMeshCollider: MonoBehaviour
{
    public bool generate = false;
    public bool clear = false;

    private Transform t;
    
    MeshCollider mc;

    public bool useMeshSize = false;
    public Vector3 meshSize;

    private Component c;
    private Rigidbody rb;

    GameObject copy;

    // Update is called once per frame
	private void Update()
	{
        if (generate && Application.isEditor)
        {
            // Cleared before Copy, because Instantiate also copies this component onto the clone,
            // and the clone must not start generating on its own.
            generate = false;
            //save original for old

            copy = Copy(gameObject);
            

            int n = copy.transform.GetChildCount();
            for (int i = 0; i < n; ++i)
            {
                t = copy.transform.GetChild(i);


                mc = (MeshCollider)t.gameObject.AddComponent(typeof(MeshCollider));
                if (useMeshSize)
                {
                    // mc.gameObject is the child t itself, so this scales the clone's child
                    // directly.
                    mc.gameObject.transform.localScale = meshSize;
                }

                mc.transform.localRotation = t.localRotation;
            }
        }
        
        if (clear && Application.isEditor)
        {
            clear = false;

            Clear();
        }
    }

    private GameObject Copy(GameObject go)
    {
        GameObject aux;
        aux = (GameObject)Instantiate(go);
        aux.name = "Track Colliders";
        aux.transform.position = go.transform.position;
        aux.transform.rotation = go.transform.rotation;
        return aux;
    }

    private void Clear()
    {
         // Destroys only the clone from the latest generate; earlier clones are no longer
         // referenced here.
         DestroyImmediate(copy);
    }
}
