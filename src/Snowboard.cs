/*
 * Moves this object under realParent's transform in Awake, before any Start runs.
 */
using UnityEngine;

public class Snowboard : MonoBehaviour {
	
	public GameObject realParent;
	
	private Transform thisTransform;
	
	public bool useAngles;
	public Vector3 angles;
	
	void Awake()
	{	
		thisTransform = transform;
		thisTransform.parent = realParent.transform;
	}
	
	
	// Update is called once per frame
	void Update () {

	}
	
}
