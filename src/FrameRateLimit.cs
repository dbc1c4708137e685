/*
 * Caps the whole application's target frame rate at 30 when this component starts.
 */
using UnityEngine;

public class FrameRateLimit : MonoBehaviour {

    void Start()
    {
        //限制帧数
        Application.targetFrameRate = 30;
    }

}
