using System;
using UnityEngine;

public class NORROVIOBackend : MonoBehaviour
{
    public string flashId = "game";
    
    public static string console;

    // Start is called before the first frame update
    void Start()
    {
        // This stores the id so the parameterless dispatch and load calls work.
        ExternalInterface.Initialize(flashId);
    }


    //#######################################################
    //Send External Event back to Flash

    public static void sendScore(int bestScore, int lastScore)
    {
        // Joining and splitting sends two strings: 10 and 7 give reciveNewScore(["10","7"]).
        string score = bestScore.ToString() + "," + lastScore.ToString();
        ExternalInterface.DispatchFlashEvent("reciveNewScore", score.Split(','));

        // The score is dispatched before the page swaps views.
        Application.ExternalCall("hideUnity");
        Application.ExternalCall("showFlash");
    }
}
