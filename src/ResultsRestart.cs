using UnityEngine;

public class ResultsRestart : MonoBehaviour 
{
	GuiButton resume;
	
	// Use this for initialization
	void Start () 
	{
		resume = GetComponent<GuiButton>();
		resume.MouseEvent += OnNext;
		
	} 
	
	void OnNext(object sender, MouseEventArgs me)
	{
		if(me.Type == MouseInteraction.MouseDown)
		{
			// Scene 3 is reloaded directly, which keeps the current track and mode.
			Application.LoadLevel(3);
		}
		
	}
}
