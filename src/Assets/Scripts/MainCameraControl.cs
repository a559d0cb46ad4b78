/*
 * Widens the vertical field of view on narrow screens so the horizontal view stays at least 37
 * degrees.
 */
using UnityEngine;

public class MainCameraControl : MonoBehaviour
{
    public Camera mainCamera;
    void Start()
    {
        mainCamera.fieldOfView = CameraView(mainCamera.aspect, 37);
    }

    public static float CameraView(float aspect, float fov)
    {
        float m_w = 2000 * Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad);
        // E.g. aspect 0.5: 2*atan(tan 18.5° / 0.5) ≈ 67.6°, above 37, so 67.6 is returned; aspect
        // 1 or wider keeps fov.
        var newFov = 2 * Mathf.Atan(m_w * 1 / aspect * 0.5f / 1000) * Mathf.Rad2Deg;
        if (newFov > fov)
        {
            return newFov;
        }
        return fov;
    }
}
