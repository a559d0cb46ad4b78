/*
 * Sets the CanvasScaler's width/height match from the screen aspect. Awake computes adjustorDevice
 * before Start reads it; the field is static, so other scripts can read it after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasAdapter : MonoBehaviour
{
    private CanvasScaler canvasScalerTemp;
    private const float standard_Width = 9f;
    private const float standard_height = 16f;
    public static float adjustorDevice = 0;

    private void Awake()
    {
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        float standardAspect = standard_Width / standard_height;
        float deviceAspect = screenWidth / screenHeight;
        // This is the 9:16 aspect divided by the device aspect. A 1080x1920 screen gives 1, a
        // 1080x2400 screen gives 1.25, and a 1920x1080 screen gives about 0.32.
        adjustorDevice = standardAspect / deviceAspect;
        canvasScalerTemp = transform.GetComponent<CanvasScaler>();
    }

    private void Start()
    {
        // Above 0.5 the canvas fully matches height (1). Otherwise the ratio itself becomes the
        // match weight, leaning toward width.
        if (adjustorDevice > 0.5f)
        {
            canvasScalerTemp.matchWidthOrHeight = 1f;
        }
        else
        {
            canvasScalerTemp.matchWidthOrHeight = adjustorDevice;
        }
    }
}
