/*
 * Keeps this object and all its children active only in Normal game mode, deactivating them in any
 * other mode when it awakes.
 */
using UnityEngine;

public class TurnAI : MonoBehaviour
{
    public void Awake()
    {
        if (GameInfo.currentGameMode == GameInfo.GameMode.Normal)
        {
            gameObject.SetActiveRecursively(true);
        }
        else 
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
