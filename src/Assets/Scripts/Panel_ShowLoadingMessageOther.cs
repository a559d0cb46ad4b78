/*
 * Spins the AR loading icon, and every frame pins the loading panel's anchored z to a depth that
 * Start computes once from the main camera's field of view.
 */
using UnityEngine;
using UnityEngine.UI;

//显示已加载中（AR）
public class Panel_ShowLoadingMessageOther : MonoBehaviour
{
    //为做相应更换
    public Image imageBg;


    //主相机
    public Camera mainCamera;

    //显示加载中面板（AR）
    public Image rootImage;
    private RectTransform rootImageRectTransform;

    //更改的Z轴坐标点
    private float AR_Z;

    //---------------------###---------------------
    private void Start()
    {
        // The RectTransform is cached once, so Update does not call GetComponent every frame.
        if (!rootImageRectTransform)
        {   
            //得到bootImageRectTransform
            rootImageRectTransform = rootImage.GetComponent<RectTransform>();
        }

        // Both branches reduce to -598 + (fov - 61.49142) * 11. For example, fov 65.49142 gives
        // -554 and fov 57.49142 gives -642.
        if (mainCamera.fieldOfView- 61.49142f>=0)
        {   
            //61.49142是固定视野的角度
            AR_Z = -598 + (mainCamera.fieldOfView - 61.49142f) * 11;
        }
        else
        {
            AR_Z = -598 + (61.49142f - mainCamera.fieldOfView) * -11;
        }
    }
    void Update()
	{
		imageBg.transform.Rotate(Vector3.back * 100f * Time.deltaTime);
        // Only z is overwritten; x and y stay as they are.
        rootImageRectTransform.anchoredPosition3D = new Vector3(rootImageRectTransform.anchoredPosition3D.x, rootImageRectTransform.anchoredPosition3D.y, AR_Z);
    } 

}
