/*
 * Editor tool run from inspector checkboxes. Ticking generate adds a BoxCollider to each direct
 * child, sized boxSize or one unit. Ticking clear removes a BoxCollider from each direct child.
 * Each flag resets itself in the same Update, so each tick acts once.
 */
using UnityEditor;
using UnityEngine;

[ExecuteInEditMode]
public class GenerateBoxColliders: MonoBehaviour 
{
		public bool generate=false;
		public bool clear = false;

		private Transform t;
		BoxCollider box;
		public bool useBoxSize = false;
		public Vector3 boxSize;

		private Component c;
		private Rigidbody rb;
		
		private void Start () 
    {

		}

	   
	   // Update is called once per frame
		private void Update ()
		{
			if(generate && Application.isEditor)
			{
				generate=false;

				int n = transform.GetChildCount();
				for (int i = 0; i < n; ++i) 
				{
					t = transform.GetChild(i);
									
									
					//update box
					box = (BoxCollider)t.gameObject.AddComponent(typeof(BoxCollider));
					if(useBoxSize)
								{box.size = boxSize;}
					else
								{box.size = Vector3.one;}
					
					box.transform.localRotation = t.localRotation;
				}
				
               }
               if(clear && Application.isEditor)
               {
                clear=false;
                
                int n = transform.GetChildCount();
				for (int i = 0; i < n; ++i) 
				{
					t = transform.GetChild(i);

                   // GetComponent returns only the first BoxCollider, so a child that got several
                   // needs one clear per collider.
                   c = t.GetComponent(typeof(BoxCollider));
                   if(c != null){
                   // DestroyImmediate is used because Destroy cannot run in edit mode.
                   DestroyImmediate(c);
                   
                   }
                   }
               }
               
	}
}
