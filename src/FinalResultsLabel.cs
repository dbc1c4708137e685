using UnityEngine;

public class FinalResultsLabel : MonoBehaviour 
{
	public StringConsts cyteraLabel;

	void Start()
	{
		GuiLabel gl = GetComponent<GuiLabel>();
		// The null check lets this label also run in scenes where IsCytera has no instance.
		if(IsCytera.instance != null && IsCytera.instance.isCytera)gl.SetText(Strings.Get(cyteraLabel));
	}
}
