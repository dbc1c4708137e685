/*
 * Bootstraps a race scene. Awake loads the track scene chosen by the static currentLevel on top of
 * the current scene and sets skybox, fog colour and ambient light for that track. Update waits
 * until that level's stream progress reaches 1, then activates ObjectsToStart and removes this
 * component. currentLevel is static, so it keeps its value across scene loads.
 */
using UnityEngine;

public class TrackLoader : MonoBehaviour 
{
    public GameObject[] ObjectsToStart;
    public Material[] skybox;
    public Color[] fogColor; 
    public Color ambient;

    public static int currentLevel = (int)Levels.TRACK_1;

    public void Awake()//initialize the level
    {
        Debug.Log("level to load: " + currentLevel);
        Application.LoadLevelAdditive(currentLevel);

        // skybox and fogColor are indexed 0 to 2 by track, so each needs three entries; any other
        // level leaves the render settings unchanged.
        if (currentLevel == (int)Levels.TRACK_1)
        {
            //Materials
            RenderSettings.skybox = skybox[0];
            RenderSettings.fogColor = fogColor[0];
            RenderSettings.ambientLight = ambient;
        }
        else if (currentLevel == (int)Levels.TRACK_2)
        {
            //Materials
            RenderSettings.skybox = skybox[1];
            RenderSettings.fogColor = fogColor[1];
            RenderSettings.ambientLight = ambient;
        }
        else if (currentLevel == (int)Levels.TRACK_3)
        {
            //Materials
            RenderSettings.skybox = skybox[2];
            RenderSettings.fogColor = fogColor[2];
            RenderSettings.ambientLight = ambient;
        }
    }

    public void Update()
    {
        // Progress is compared exactly with 1, the value for a fully loaded level, so activation
        // waits for the complete download.
        if (Application.GetStreamProgressForLevel(currentLevel) == 1)//if the level is ready
        {
            foreach (GameObject go in ObjectsToStart)
            {
                go.SetActiveRecursively(true);
            }

            // Removing only this component means the objects are activated once.
            Destroy(this);
        }
    }
}
