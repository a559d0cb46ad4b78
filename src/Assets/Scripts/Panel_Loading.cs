/*
 * Spins the loading image by -2 degrees around z every frame, so its speed follows the frame rate.
 */
using UnityEngine;

public class Panel_Loading : MonoBehaviour
{
    public GameObject image_Loading;

    void Start()
    {

    }

    void Update()
    {
        image_Loading.transform.Rotate(0, 0, -2f);
    }
}
