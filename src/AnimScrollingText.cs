using UnityEngine;

public class AnimScrollingText : MonoBehaviour
{
    public float speed = 5f;

    public AnimScrollingText() // This is a constructor
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The text moves backward along its forward axis at speed units per second. Time.deltaTime
        // keeps this independent of frame rate.
        transform.position += transform.forward * -1 * (speed * Time.deltaTime);
    }

    public void StartIn()
    {
    }

    public void StartOut()
    {
    }
}
