/*
 * Turns the camera's skybox by adding speed to the material's _Rotation value each frame; the step
 * is per frame, so 0.01 at 60 frames per second adds 0.6 per second.
 */
using UnityEngine;

public class SkyRoatate : MonoBehaviour
{
    public Camera cameraMain;
    public float speed = 0.01f;
    void Start()
    {
        
    }

    void Update()
    {
        RotateSky();
    }

    public void RotateSky()
    {
        float number = cameraMain.GetComponent<Skybox>().material.GetFloat("_Rotation");
        cameraMain.GetComponent<Skybox>().material.SetFloat("_Rotation", number + speed);
    }
}
