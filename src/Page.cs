using UnityEngine;

/// <summary>
/// This is an empty marker component that PageHandler uses to collect its page objects.
/// </summary>
public class Page : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
