/*
 * Lowers toFade's alpha by fadeSpeed every frame, not scaled by frame time, and removes only this
 * component once alpha reaches zero.
 */
using UnityEngine;

public class Fade : MonoBehaviour
{
    public GuiTexture toFade;
    public float fadeSpeed = 0.25f;

    private void Update()
    {
        toFade.color.a -= fadeSpeed;
        Debug.Log(toFade.color.a + "||" + Time.deltaTime);
        
        if (toFade.color.a <= 0)
        {
            Destroy(this);
        }
    }
}
