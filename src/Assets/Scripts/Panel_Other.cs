/*
 * Switches the scene into AR mode when the AR button is pressed. The handler turns off the main
 * camera and both normal canvases, resets the shared user's human model pose, and registers a
 * Vuforia init-error callback. If mErrorText is not a fixed marker string, it also shows the
 * locating hint and the AR canvas with its back and locate buttons, then re-enables
 * VuforiaBehaviour on the AR camera. The callback turns any failing init code into a readable
 * message and stores it in mErrorText. That message is what a later press compares against the
 * marker.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class Panel_Other : MonoBehaviour
{
    //AR图像按钮（其实是最原始的方案）
    public Button  btn_AR;
    public Text c_name;
    public GameObject go;

    //Main相机
    public GameObject camera_Main;

    //"其他"的背景画布
    public GameObject canvas_Other;

    //主画布
    public GameObject canvas;
    //AR时的定位提示图片
    public GameObject dingwei;
    //侧脸画布
    public GameObject arCanvas;
    //AR时的相机（相机上带有AR追踪）
    public GameObject arCamera;

    /// <summary>
    /// Written by SetErrorCode as a red-tagged error name followed by detail text, and read by
    /// OnClickARBtn before it enters AR.
    /// </summary>
    public string mErrorText;

    // Start is called before the first frame update
    void Start()
    {   
        // The only entry point; nothing else in this class starts AR.
        btn_AR.onClick.AddListener(OnClickARBtn);
    }

	/// <summary>
	/// Vuforia is disabled first, so tracking does not run while the cameras and canvases are being
	/// swapped. It is enabled again only at the end of the success branch.
	/// </summary>
	private void OnClickARBtn()
	{   
		//不让主相机检测（不然两个相机在同一个场景中都会追踪AR标志图像检测，导致混乱）
		arCamera.GetComponent<VuforiaBehaviour>().enabled = false;
        // Moves the shared human model to its local origin and turns it 180 degrees about y.
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        //主相机失去功能
        camera_Main.SetActive(false);
        
        //其他背景画布失去功能
        canvas_Other.SetActive(false);
        //主画布失去功能
        canvas.SetActive(false);
        //开始绑定，检测AR标志
        VuforiaRuntime.Instance.UnregisterVuforiaInitErrorCallback(OnVuforiaInitializationError);
        // Unregistering just before registering keeps a single callback attached, however many
        // times the button is pressed.
        VuforiaRuntime.Instance.RegisterVuforiaInitErrorCallback(OnVuforiaInitializationError);

        // Only when mErrorText differs from the marker does the AR UI appear. Otherwise the
        // cameras and canvases stay off and Vuforia stays disabled.
        if (mErrorText !="未获得权限")
        {   
            //先把之前有的人模型消除
            SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
            SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);

            //用户AR请定位图片激活
            dingwei.SetActive(true);
            //如果侧脸画布有旋转脚本就要删除旋转脚本
            if (arCanvas.GetComponent<UIDrag>().roleWoman)
            {
                // DestroyImmediate removes the object held in UIDrag.roleWoman at once rather than
                // at the end of the frame, so it is already gone when arCanvas is activated.
                DestroyImmediate(arCanvas.GetComponent<UIDrag>().roleWoman);
            }
            //侧脸画布激活
            arCanvas.SetActive(true);
            
            //返回和定位按钮激活
            arCanvas.gameObject.transform.Find("Panel_AR/Back_Btn").gameObject.SetActive(true);
            // Both Find paths are relative to arCanvas. Renaming either child makes Find return
            // null, and this line then throws.
            arCanvas.gameObject.transform.Find("Panel_AR/DingWei_Btn").gameObject.SetActive(true);

            //打开相机，开始扫描检测
            arCamera.GetComponent<VuforiaBehaviour>().enabled = true;
        }
	}

    /// <summary>
    /// Receives every init result; success is ignored, so mErrorText changes only on failure.
    /// </summary>
    public void OnVuforiaInitializationError(VuforiaUnity.InitError initError) 
	{ 
		if (initError != VuforiaUnity.InitError.INIT_SUCCESS)
		{
			SetErrorCode(initError);
		}
	}
	private void SetErrorCode(VuforiaUnity.InitError errorCode) 
	{
		// An error code not listed below keeps the previous mErrorText as the detail part.
		switch (errorCode) 
		{
			case VuforiaUnity.InitError.INIT_EXTERNAL_DEVICE_NOT_DETECTED:
				mErrorText = "Failed to initialize Vuforia because this device is not docked with required external hardware.";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_PRODUCT_TYPE_MISMATCH:
				mErrorText = "Vuforia App key is not valid for this product. Please get a valid key by logging into your account at developer.vuforia.com and choosing the right product type during project creation. \n\n \n\nNote that Universal Windows Platform (UWP) apps require a license key created on or after August 9th, 2016.";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_CANCELED_KEY:
				mErrorText = "This App license key has been cancelled and may no longer be used. Please get a new license key. \n\n";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_NO_NETWORK_TRANSIENT:
				mErrorText = "Unable to contact server. Please try again later.";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_NO_NETWORK_PERMANENT:
				mErrorText = "No network available. Please make sure you are connected to the Internet.";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_INVALID_KEY:
				mErrorText = "Vuforia App key is invalid. Please get a valid key by logging into your account at developer.vuforia.com and creating a new project. \n\n";
				break;
			case VuforiaUnity.InitError.INIT_LICENSE_ERROR_MISSING_KEY:
				mErrorText = "Vuforia App key is missing. Please get a valid key by logging into your account at developer.vuforia.com and creating a new project.";
				break;
			case VuforiaUnity.InitError.INIT_NO_CAMERA_ACCESS:
				mErrorText = "User denied Camera access to this app.\nTo restore, enable Camera access in Settings:\nSettings > Privacy > Camera > " + Application.productName + "\nAlso verify that the Camera is enabled in:\nSettings > General > Restrictions.";
				break;
			case VuforiaUnity.InitError.INIT_DEVICE_NOT_SUPPORTED:
				mErrorText = "Failed to initialize Vuforia because this device is not supported.";
				break;
			case VuforiaUnity.InitError.INIT_ERROR:
				mErrorText = "Failed to initialize Vuforia.";
				break;
		}
        // Example: INIT_ERROR gives "<color=red>INIT ERROR</color>", then two newlines, then
        // "Failed to initialize Vuforia.".
        mErrorText = "<color=red>" + errorCode.ToString().Replace("_", " ") + "</color>\n\n" + mErrorText;
        //将红色设置取消****************
        string showDetailText = mErrorText.Replace("<color=red>", string.Empty).Replace("</color>", string.Empty);
	}
}
