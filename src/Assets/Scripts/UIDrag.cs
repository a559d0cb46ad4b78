/*
 * Drives an AR placement marker, DingWei, and switches between the normal camera view and the AR
 * view. While no model is placed, LateUpdate tilts the marker against the AR camera's pitch and
 * roll, and the next Update sizes the marker by that tilt. ShowModel spawns a copy of a character
 * at the marker's pose, with TouchCtr for touch control. BackModel destroys that copy, turns off
 * the AR camera and canvas, and restores the main camera and canvases.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

public class UIDrag : MonoBehaviour
{
    [Header("是否精准拖拽")]
    public bool m_isPrecision = false;
    private Vector3 m_Offset;
    
    public Button ModelBtn;
    public GameObject role;
    public GameObject roleWoman;
    public GameObject parent_Other;

    public GameObject camera_Main;

    public GameObject canvas;
    public GameObject canvas_Other;

    public GameObject DingWei;

    public GameObject arCamera;
    public GameObject arCanvas;
    public bool isPaiZhao=false;

    private bool AutoInitAndStartTracker;
    private DeviceTracker.TRACKING_MODE TrackingMode;
    private bool PosePrediction;
    // This identifies the behavior being used to automatically drive the auto-rotation
    private RotationalDeviceTracker.MODEL_CORRECTION_MODE ModelCorrectionMode;

    private bool isShowMmodel;//是否显示3d模型

    public Vector3 scaleDingwei;

    void Update()
    {
        // Scale follows the marker's tilt away from level. Angles 270 to 350 count as 360 minus
        // the angle, 10 to 90 count as the angle itself, and anything else counts as 0, which
        // shrinks the marker to nothing. Example: 315 gives 45, so the scale is half of
        // scaleDingwei.
        if (DingWei.transform.localEulerAngles.x >= 270 && DingWei.transform.localEulerAngles.x <= 350)
        {
            x = 360 - DingWei.transform.localEulerAngles.x;
            DingWei.transform.localScale = scaleDingwei * x / 90;
        }
        else if (DingWei.transform.localEulerAngles.x >= 10 && DingWei.transform.localEulerAngles.x <= 90)
        {
            x = DingWei.transform.localEulerAngles.x;
            DingWei.transform.localScale = scaleDingwei * x / 90;
        }
        else
        {
            x = 0;
            DingWei.transform.localScale = scaleDingwei * x / 90;
        }
    }

    /// <summary>
    /// Tilt in degrees from 0 to 90, rewritten on every Update.
    /// </summary>
    float x;

    void LateUpdate()
    {
        // Pins the AR camera to the world origin each frame after Update, so only its rotation
        // affects the marker.
        arCamera.transform.position = Vector3.zero;
        // Once ShowModel sets isShowMmodel, the marker stops following the camera until BackModel
        // clears it.
        if (!isShowMmodel)
        {
            DingWei.transform.localRotation = Quaternion.Euler(new Vector3(-arCamera.transform.eulerAngles.x, 0, -arCamera.transform.eulerAngles.z));
        }
    }

    public void BackModel()
    {
        isShowMmodel = false;
        DingWei.SetActive(false);
 
        Destroy(roleWoman);
        camera_Main.SetActive(true);
        canvas.SetActive(true);
        canvas_Other.SetActive(true);

        arCamera.GetComponent<VuforiaBehaviour>().enabled = false;
        arCanvas.SetActive(false);
    }

    public void ShowModel()
    {
        isShowMmodel = true;
        DingWei.SetActive(false);

        // The c_belongto value of the GetUserFace singleton picks which character to copy: the
        // first child of parent_Other, or role.
        if (SingleMode<GetUserFace>.Instance.c_belongto == (long)SavaLoadKeys.Cbelongto.C_Other)
        {
            roleWoman = Instantiate(parent_Other.transform.GetChild(0).gameObject);
        }
        else
        {
            roleWoman = Instantiate(role);
        }

        roleWoman.SetActive(true);
        roleWoman.transform.position = new Vector3(DingWei.transform.position.x, DingWei.transform.position.y, DingWei.transform.position.z);
        roleWoman.transform.localScale = DingWei.transform.localScale;
        roleWoman.transform.rotation = DingWei.transform.rotation;
        // Rotate defaults to local space, so the copy turns 180 degrees about its own up axis from
        // the marker's rotation.
        roleWoman.transform.Rotate(Vector3.up, 180);
        roleWoman.AddComponent<TouchCtr>();

        if (SingleMode<GetUserFace>.Instance.c_belongto == (long)SavaLoadKeys.Cbelongto.C_Other)
        {
            // Removes the rotation component matching the branch that chose the character above,
            // leaving the added TouchCtr on the copy.
            Destroy(roleWoman.GetComponent<RotateModelOther>());
        }
        else
        {
            Destroy(roleWoman.GetComponent<RotateModel>());
        }

        arCanvas.gameObject.transform.Find("Panel_AR/DingWei_Btn").gameObject.SetActive(false);
    }
}
