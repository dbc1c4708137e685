using UnityEngine;

public class AlignLogo : MonoBehaviour
{

    public AlignLogo()
    {
    }
    // Update is called once per frame
    void Update()
    {
        // guiTexture is changed in place each frame to pin it to the bottom right edge: screen
        // width 800 and texture width 100 give x=700.
        guiTexture.pixelInset = new Rect(Screen.width - guiTexture.pixelInset.width, 0, guiTexture.pixelInset.width, guiTexture.pixelInset.height);
    }
}
