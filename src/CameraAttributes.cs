/*
 * Holds the camera settings for one pose marker. In the editor, ticking ViewMainCameraHere moves
 * the main camera to this marker and gives it this FieldOfView, then gives the first camera found
 * among its children the same field of view. OnDrawGizmos shows the marker as a sphere and frustum
 * when drawGizmos is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraAttributes : MonoBehaviour { 
	public float FieldOfView;
	public bool Orthographic;
	public float OrthographicSize;
	public CameraClearFlags ClearFlags;
	public Color BackGroundColor;
	public Rect NormalizedViewPortRect;
	
	Camera characterCamera;
	Transform t;
	int l;
	
	public bool ViewMainCameraHere;
	
	public bool drawGizmos;

	void Update()
	{
		if (Application.isEditor && ViewMainCameraHere) 
		{
			// Clearing the flag at once makes the checkbox act as a one-shot button.
			ViewMainCameraHere = false;
			
			Camera.mainCamera.transform.position = transform.position;
			Camera.mainCamera.transform.rotation = transform.rotation;
			Camera.mainCamera.fieldOfView = FieldOfView;
			
			l = Camera.mainCamera.transform.GetChildCount();
			characterCamera = null;
			// Stops at the first child that has a Camera. If no child has one, characterCamera
			// stays null and nothing more changes.
			for(int i=0; i < l; i++)
			{
				t = Camera.mainCamera.transform.GetChild(i);
				characterCamera = (Camera)t.gameObject.GetComponent(typeof(Camera));
				
				if(characterCamera) break;
			}
			if(characterCamera)
			{
				characterCamera.fieldOfView = Camera.main.fieldOfView;
			}
			
		}
	}
	
	void OnDrawGizmos()
	{
		
		if(!drawGizmos)
		{
			return;
		}
		
		Gizmos.color = Color.blue;
		
		Gizmos.DrawSphere(transform.position,0.05f);
		
		Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.localScale);
		// The frustum is drawn with an aspect of 1, from 0.01 to 1 unit; the matrix places it.
		Gizmos.DrawFrustum(Vector3.zero, FieldOfView, 1, 0.01f, 1);
	}
	
}
