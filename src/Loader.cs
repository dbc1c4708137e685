using UnityEngine;

public class Loader : MonoBehaviour 
{
	public Material[] preloadTexture;
	public GameObject[] charText;
	private int randImg;
	public int levelToLoad; //Nivel que quiero que el loader lea
	public TurboBar2 bar;
	public Quad quad;
	public void Awake()
	{
		Debug.Log ("loader Start");
		// The same random index picks both the material and the character text, so charText must
		// be at least as long as preloadTexture.
		randImg =  Random.Range(0, preloadTexture.Length);
		quad.material =preloadTexture[randImg];
		for (int i = 0; i < charText.Length; i++)
		{
			charText[i].SetActiveRecursively(false);
		}
		charText[randImg].SetActiveRecursively(true);//me maquilla los chicos
	}
							//asumo que siempre quiero streamear el circuito actual y el que cargue el loader
	public void FixedUpdate()
	{
		// Each stream progress runs from 0 to 1, so the sum runs from 0 to 2. Example: 1 + 0.5 =
		// 1.5 gives a bar value of 0.75.
		float progres = Application.GetStreamProgressForLevel(TrackLoader.currentLevel) + Application.GetStreamProgressForLevel(levelToLoad);
		
		bar.value = progres /2f;
		Debug.Log("PROGRESS IS: "+progres+"|| next lvl"+Application.GetStreamProgressForLevel(TrackLoader.currentLevel));
		// Loading happens only when both levels are fully streamed.
		if(progres == 2 && Application.CanStreamedLevelBeLoaded(TrackLoader.currentLevel)&& Application.CanStreamedLevelBeLoaded(levelToLoad))
		{
			Debug.Log("CARGA DE NIVEL!!");
			Application.LoadLevel(levelToLoad);
		}
	}
}
