/*
 * Drives the left-side menu. Each button toggles the hair, figure or collection panel, resets the
 * shared human model's pose, or leaves the dressing view for photo capture, the gallery or AR.
 * Boolean flags mirror which panels are open, and each handler clears the flags of the others. The
 * hair and collection handlers fetch JSON lists over HTTP, instantiate one prefab item per entry
 * into a scroll view content, fill its Hair or Commodity_Cloth component and download its icon in
 * a separate coroutine. The nested serializable classes give the JSON shapes JsonUtility parses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;

public class Panel_Left : SingleMode<Panel_Left>
{
    public Button btn_Hair;
    public bool isShowHair;//头发panel是否显示
    public bool isHairLoading;//是否加载了html图片
    public Button btn_Figure;
    public bool isFigure;
    public Button btn_Collect;
    public bool isCollect;
    /// <summary>
    /// Guards the collection list like isHairLoading: set before the request, cleared only when it
    /// fails.
    /// </summary>
    public bool isCollectLoading;
    public Button btn_Audio;
    /// <summary>
    /// Starts true to match full volume; OnClickAudioBtn flips it together with
    /// AudioListener.volume.
    /// </summary>
    public bool isPlaying = true;
    public Sprite imageJingyin;
    public Sprite imagePlay;
    public Button btn_Camera;
    public Button btn_AR;
    public Button btn_Gallery;
    public bool isAR = false;//是否启动ar

    public GameObject panel_Figure;
    public GameObject panel_SaveModel;

    public GameObject panel_Hair;//头发面板
    public GameObject hairContent;
    /// <summary>
    /// List items are parented to this transform and its width is recomputed after each hair list
    /// load.
    /// </summary>
    RectTransform hairContentRectTransform;

    public GameObject panel_Collect;//收藏面板
    public GameObject collectionContent;
    RectTransform collectionContentRectTransform;

    public GameObject camera_Main;
    public GameObject canvas;
    public GameObject canvas_Other;
    public GameObject dingwei;

    public GameObject arCanvas;
    public GameObject arCamera;

    public Button btn_Menu;//左边菜单根节点
    public GameObject panel_Left;
    /// <summary>
    /// Left menu visibility, flipped by ShowOrHidePanelLeft and cleared by OnClickFigureBtn.
    /// </summary>
    public bool isShow;


    /// <summary>
    /// Holds the last Vuforia initialization message built by SetErrorCode; OnClickARBtn opens AR
    /// only while it differs from a fixed marker string.
    /// </summary>
    public string mErrorText;

    /// <summary>
    /// Runs on every enable and shuts the hair and figure panels with their flags, so a reopened
    /// menu starts with them closed.
    /// </summary>
    private void OnEnable()
    {
        isCollect = false;
        isShowHair = false;
        isFigure = false;
        panel_Hair.SetActive(false);
        panel_Figure.SetActive(false);
    }

    void Start()
    {
        btn_Hair.onClick.AddListener(OnClickHairBtn);
        btn_Figure.onClick.AddListener(OnClickFigureBtn);
        btn_Collect.onClick.AddListener(OnClickCollectBtn);
        btn_Camera.onClick.AddListener(OnClickCameraBtn);
        btn_Gallery.onClick.AddListener(OnClickGalleryBtn);
        btn_AR.onClick.AddListener(OnClickARBtn);
        btn_Audio.onClick.AddListener(OnClickAudioBtn);
        btn_Menu.onClick.AddListener(ShowOrHidePanelLeft);

        // Cached once because both list loaders parent items to these transforms and resize them.
        hairContentRectTransform = hairContent.GetComponent<RectTransform>();
        collectionContentRectTransform = collectionContent.GetComponent<RectTransform>();

    }

    /// <summary>
    /// 左边菜单显示隐藏
    /// </summary>
    public void ShowOrHidePanelLeft()
    {
        // Every open or close of the menu returns the human to the origin facing 180 degrees and
        // shuts the sub-panels, clearing their flags.
        isShow = !isShow;
        panel_Left.SetActive(isShow);
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        if (isFigure)
        {
            isFigure = false;
            panel_Figure.SetActive(false);
        }
        panel_SaveModel.SetActive(false);
        panel_Figure.SetActive(false);
        isFigure = false;
        panel_Hair.SetActive(false);
        isShowHair = false;
        panel_Collect.SetActive(false);
        isCollect = false;
    }

    /// <summary>
    /// 点击头发按钮
    /// </summary>
    private void OnClickHairBtn()
    {
        // Offline clicks only show the default tooltip and change no state.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }
        SingleMode<GetUserFace>.Instance.saveUserFace.SetActive(false);
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        isFigure = false;
        isCollect = false;
        // Hair and save-model panels open and close together; opening them closes figure and
        // collection.
        isShowHair = !isShowHair;
        panel_Hair.SetActive(isShowHair);
        panel_SaveModel.SetActive(isShowHair);
        panel_Figure.SetActive(false);
        panel_Collect.SetActive(false);

        // isHairLoading turns true when the coroutine starts and back to false only on a failed
        // request, so the list downloads once per session and clicks during a pending request
        // start no second one.
        if (isHairLoading)
        {
            return;
        }
        StartCoroutine(LoadHairImageFromNetwork());

    }

    /// <summary>
    /// 点击个性面板
    /// </summary>
    private void OnClickFigureBtn()
    {
        // Closes the left menu, then strips clothes and bags through Delete before toggling the
        // figure panel.
        isShow = false;
        panel_Left.gameObject.SetActive(false);

        Delete();
        SingleMode<GetUserFace>.Instance.saveUserFace.SetActive(false);
        // Swaps the texture of the body's second material (index 1) between two Resources textures
        // depending on isHaveFace; the renderer needs at least two materials or the index throws.
        if (SingleMode<GetUserFace>.Instance.isHaveFace)
        {
            SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
        }
        else
        {
            SingleMode<GetUserFace>.Instance.humanbody.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
        }
        panel_SaveModel.SetActive(false);
        isShowHair = false;
        isCollect = false;
        isFigure = !isFigure;
        panel_Figure.SetActive(isFigure);
        // While the figure panel is open the model moves 0.30 left and turns to 172 degrees with a
        // 1-degree tilt; closing restores the standard pose.
        if (panel_Figure.activeSelf)
        {
            SingleMode<User>.Instance.human.transform.localPosition = new Vector3(-0.30f, 0, 0);
            SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 172, 1);
        }
        else
        {
            SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
            SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        panel_Hair.SetActive(false);
        SingleMode<User>.Instance.human.SetActive(true);
    }

    /// <summary>
    /// 隐藏男人身上的衣服和包
    /// </summary>
    private void Delete()
    {
        SingleMode<User>.Instance.c_idTocc_id.Clear();
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            if (t.name.StartsWith("human") || t.name.StartsWith("Group"))
            {

            }
            else if (t.name.StartsWith("cloth") || t.name.StartsWith("bag"))
            {
                t.gameObject.SetActive(false);
            }
        }
        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
    }

    /// <summary>
    /// 点击了拍照
    /// </summary>
    private void OnClickCameraBtn()
    {
        // Requires a connection and VIP status; each failure shows a tooltip and returns before
        // the pose or panels change.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }
        if (!GetUserFace.isVip)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("请充值会员使用拍照换脸功能！");
            return;
        }
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        isShowHair = false;
        isFigure = false;
        isCollect = false;
        panel_Hair.SetActive(false);
        panel_Figure.SetActive(false);
        // Hands capture to the Android side by calling TakePhoto with the string "false" on the
        // current Unity player activity; this needs an Android build whose activity defines that
        // method.
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("TakePhoto", "false");
    }

    /// <summary>
    /// 点击了相册
    /// </summary>
    private void OnClickGalleryBtn()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }
        if (!GetUserFace.isVip)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("请充值会员使用拍照换脸功能！");
            return;
        }
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        isShowHair = false;
        isFigure = false;
        isCollect = false;
        panel_Hair.SetActive(false);
        panel_Figure.SetActive(false);
        // Same hand-off as the camera button, but calls OpenGallery with no arguments.
        AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("OpenGallery");
    }

    /// <summary>
    /// Shows User's loading-face panel after a half-second delay.
    /// </summary>
    IEnumerator WaitOne()
    {
        yield return new WaitForSeconds(0.5f);
        SingleMode<User>.Instance.panel_ShowLoadingFace.SetActive(true);
    }

    /// <summary>
    /// 收藏
    /// </summary>
    private void OnClickCollectBtn()
    {
        // No network check here, unlike the hair and camera buttons; a failed request is reported
        // by LoadCollectionImageFromNetwork.
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        isShowHair = false;
        isFigure = false;
        isCollect = !isCollect;
        panel_Collect.SetActive(isCollect);
        panel_Hair.SetActive(false);
        panel_Figure.SetActive(false);
        panel_SaveModel.SetActive(false);

        // A loaded list is reused; otherwise old items are destroyed before the reload so entries
        // are not duplicated.
        if (isCollectLoading)
        {
            return;
        }
        isCollectLoading = true;
        for (int i = collectionContentRectTransform.childCount - 1; i >= 0; i--)
        {
            Destroy(collectionContentRectTransform.GetChild(i).gameObject);
        }
        StartCoroutine(LoadCollectionImageFromNetwork());
    }

    /// <summary>
    /// 从网上下载收藏
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadCollectionImageFromNetwork()
    {
        // Requests the collection of the user identified by User.selfID.
        var uwr = UnityWebRequest.Get("http://shop.example:5002/u3d/focusoncommodities/list2/" + SingleMode<User>.Instance.selfID);
        yield return uwr.SendWebRequest();
        //加载失败：下次打开重新加载
        if (!string.IsNullOrEmpty(uwr.error))
        {
            isCollectLoading = false;
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            yield break;
        }
        // JsonUtility expects a root object with a ret array. After the loop the content width is
        // n*60 + (n+1)*6, e.g. 5 items give 300 + 36 = 336.
        Collect collect = JsonUtility.FromJson<Collect>(uwr.downloadHandler.text);
        for (int i = 0; i < collect.ret.Length; i++)
        {
            GameObject loadGameObj = Resources.Load("Prefabs/Collect/Collect") as GameObject;
            GameObject gameObj = Instantiate(loadGameObj);
            // Each item is named by its cid; its icon downloads in its own coroutine, so icons
            // appear after the list is built.
            gameObj.name = collect.ret[i].cid.ToString();
            StartCoroutine(StartDownLoadTextureFromHTTP(gameObj, collect.ret[i].urlImg));
            Transform trans = gameObj.transform;
            trans.SetParent(collectionContentRectTransform);
            // SetParent keeps the world transform by default, so scale and position are reset to
            // let the content layout place the item.
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            (trans as RectTransform).sizeDelta = new Vector2(100f, 100f);
            //给commModel组件赋值
            Commodity_Cloth commComponent = trans.GetComponent<Commodity_Cloth>();
            // Copies the commodity model into the item's Commodity_Cloth; c_id_g_id joins cid and
            // gid without a separator, e.g. cid 3 and gid 45 give "345".
            commComponent.c_model = collect.ret[i].commoditymodel.azmodel;
            commComponent.g_id = collect.ret[i].commoditymodel.gid.ToString();
            commComponent.c_belongto = collect.ret[i].commoditymodel.belongto;
            commComponent.c_id_g_id = collect.ret[i].commoditymodel.cid + string.Empty + collect.ret[i].commoditymodel.gid;
            commComponent.state = collect.ret[i].commoditymodel.state;
        }
        //计算ScrollView的content的大小
        collectionContentRectTransform.sizeDelta = new Vector2(collect.ret.Length * 60 + (collect.ret.Length + 1) * 6, 0);
        // Releases loaded assets that nothing references any more.
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// 从网上获取头发
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadHairImageFromNetwork()
    {
        // Marking the load at the start blocks a second request from OnClickHairBtn while this one
        // is pending.
        isHairLoading = true;
        var uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/hairstyle/list");
        yield return uwr.SendWebRequest();
        //加载失败：下次打开重新加载
        if (!string.IsNullOrEmpty(uwr.error))
        {
            isHairLoading = false;
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            yield break;
        }
        // Same width rule as the collection: n*60 + (n+1)*6, e.g. 10 styles give 600 + 66 = 666.
        Hais hais = JsonUtility.FromJson<Hais>(uwr.downloadHandler.text);
        for (int i = 0; i < hais.hais.Length; i++)
        {
            long id = hais.hais[i].id;
            string hairstylepicture = hais.hais[i].hairstylepicture;
            // Only the Android bundle address is passed on; ioshairstyleaddress is not read here.
            string hairstyleaddress = hais.hais[i].azhairstyleaddress;
            string type = hais.hais[i].type.ToString();
            GameObject loadGameObj = Resources.Load("Prefabs/Hair/hair") as GameObject;
            GameObject gameObj = Instantiate(loadGameObj);
            gameObj.name = id.ToString();
            StartCoroutine(StartDownLoadTextureFromHTTP(gameObj, hairstylepicture));
            Transform trans = gameObj.transform;
            trans.SetParent(hairContentRectTransform.transform);
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            (trans as RectTransform).sizeDelta = new Vector2(100, 100);
            //给commModel组件赋值
            Hair commComponent = trans.GetComponent<Hair>();
            // These values drive Hair.DownloadHair on click: h_id names the prefab inside the
            // bundle found at h_hairstyleaddress.
            commComponent.h_id = id;
            commComponent.h_hairstylepicture = hairstylepicture;
            commComponent.h_hairstyleaddress = hairstyleaddress;
            commComponent.h_type = type;
        }
        //计算ScrollView的content的大小
        hairContentRectTransform.sizeDelta = new Vector2(hais.hais.Length * 60 + (hais.hais.Length + 1) * 6, 0);
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// 从网上加载图片
    /// </summary>
    /// <param name="gameobject"></param>
    /// <param name="imageUrl"></param>
    IEnumerator StartDownLoadTextureFromHTTP(GameObject gameobject, string imageUrl)
    {
        // Downloads with the legacy WWW class and replaces the item's Image sprite with one
        // covering the whole texture, pivoted at its bottom-left corner.
        WWW loadTexture = new WWW(imageUrl);
        yield return loadTexture;
        Texture2D texture = loadTexture.texture;
        gameobject.transform.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, loadTexture.texture.width, loadTexture.texture.height), Vector2.zero);
    }

    /// <summary>
    /// Registered in OnClickARBtn; only failed initializations produce a message.
    /// </summary>
    public void OnVuforiaInitializationError(Vuforia.VuforiaUnity.InitError initError)
    {
        if (initError != Vuforia.VuforiaUnity.InitError.INIT_SUCCESS)
        {
            SetErrorCode(initError);
        }
    }

    private void SetErrorCode(Vuforia.VuforiaUnity.InitError errorCode)
    {
        // Chooses a message for the code, then prefixes the code name in red rich text with
        // underscores turned into spaces, e.g. INIT_NO_NETWORK_TRANSIENT shows as INIT NO NETWORK
        // TRANSIENT above its message.
        switch (errorCode)
        {
            case Vuforia.VuforiaUnity.InitError.INIT_EXTERNAL_DEVICE_NOT_DETECTED:
                mErrorText = "Failed to initialize Vuforia because this device is not docked with required external hardware.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_LICENSE_ERROR_INVALID_KEY:
                mErrorText = "Vuforia App key is not valid for this product. Please get a valid key by logging into your account at developer.vuforia.com and choosing the right product type during project creation. \n\n \n\nNote that Universal Windows Platform (UWP) apps require a license key created on or after August 9th, 2016.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_LICENSE_ERROR_CANCELED_KEY:
                mErrorText = "This App license key has been cancelled and may no longer be used. Please get a new license key. \n\n";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_NO_NETWORK_TRANSIENT:
                mErrorText = "Unable to contact server. Please try again later.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_NO_NETWORK_PERMANENT:
                mErrorText = "No network available. Please make sure you are connected to the Internet.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_LICENSE_ERROR_INVALID_KEY_BUNDLE_COMBINATION:
                mErrorText = "Vuforia App key is invalid. Please get a valid key by logging into your account at developer.vuforia.com and creating a new project. \n\n";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_LICENSE_ERROR_MISSING_KEY:
                mErrorText = "Vuforia App key is missing. Please get a valid key by logging into your account at developer.vuforia.com and creating a new project.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_LICENSE_ERROR_NO_CAMERA_ACCESS:
                // The settings path shown includes the application's product name.
                mErrorText = "User denied Camera access to this app.\n" +
                    "To restore, enable Camera access in Settings:\n" +
                    "Settings > Privacy > Camera > " + Application.productName + "\n" +
                    "Also verify that the Camera is enabled in:\n" +
                    "Settings > General > Restrictions.";
                break;
            case Vuforia.VuforiaUnity.InitError.INIT_DEVICE_NOT_SUPPORTED:
                mErrorText = "Failed to initialize Vuforia because this device is not supported.";
                break;
            default:
                mErrorText = "Failed to initialize Vuforia.";
                break;
        }
        mErrorText = "<color=red>" + errorCode.ToString().Replace("_", " ") + "</color>\n\n" + mErrorText;
        string s = mErrorText.Replace("<color=red>", string.Empty).Replace("</color>", string.Empty);
    }

    /// <summary>
    /// 点击了AR按钮
    /// </summary>

    public void OnClickARBtn()
    {
        // Vuforia is switched off first and switched back on only after the AR canvas is shown.
        arCamera.GetComponent<Vuforia.VuforiaBehaviour>().enabled = false;
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        panel_Hair.SetActive(false);
        panel_Figure.SetActive(false);
        panel_SaveModel.SetActive(false);
        // Hides the main camera and both regular canvases, leaving only the AR view.
        camera_Main.SetActive(false);
        canvas.SetActive(false);
        canvas_Other.SetActive(false);
        // Unregistering before registering keeps repeated AR clicks from adding the same callback
        // twice.
        Vuforia.VuforiaRuntime.Instance.UnregisterVuforiaInitErrorCallback(OnVuforiaInitializationError);
        Vuforia.VuforiaRuntime.Instance.RegisterVuforiaInitErrorCallback(OnVuforiaInitializationError);
        if (mErrorText != "未获得权限")
        {
            // Both branches show the locate object, the AR canvas and its Back and DingWei buttons
            // and re-enable Vuforia; the else branch also resets the human pose again.
            if (SingleMode<GetUserFace>.Instance.c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {
                dingwei.SetActive(true);
                // Any object UIDrag still holds in roleWoman is removed with DestroyImmediate, so
                // it is gone before the canvas is reactivated.
                if (arCanvas.GetComponent<UIDrag>().roleWoman)
                {
                    DestroyImmediate(arCanvas.GetComponent<UIDrag>().roleWoman);
                }
                arCanvas.SetActive(true);
                arCanvas.gameObject.transform.Find("Panel_AR/Back_Btn").gameObject.SetActive(true);
                arCanvas.gameObject.transform.Find("Panel_AR/DingWei_Btn").gameObject.SetActive(true);
                arCamera.GetComponent<Vuforia.VuforiaBehaviour>().enabled = true;
            }
            else
            {
                SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
                SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
                dingwei.SetActive(true);
                if (arCanvas.GetComponent<UIDrag>().roleWoman)
                {
                    DestroyImmediate(arCanvas.GetComponent<UIDrag>().roleWoman);
                }
                arCanvas.SetActive(true);
                arCanvas.gameObject.transform.Find("Panel_AR/Back_Btn").gameObject.SetActive(true);
                arCanvas.gameObject.transform.Find("Panel_AR/DingWei_Btn").gameObject.SetActive(true);
                arCamera.GetComponent<Vuforia.VuforiaBehaviour>().enabled = true;
            }
        }
    }

    private void OnClickAudioBtn()
    {
        // Mutes or restores all audio through the global AudioListener volume and swaps the button
        // icon to match.
        isPlaying = !isPlaying;
        if (isPlaying)
        {
            btn_Audio.GetComponent<Image>().sprite = imagePlay;
            AudioListener.volume = 1;
        }
        else
        {
            btn_Audio.GetComponent<Image>().sprite = imageJingyin;
            AudioListener.volume = 0;
        }
    }

    #region  类Hais

    /// <summary>
    /// These types mirror the server's JSON; JsonUtility matches field names to keys, so renaming a
    /// field stops that key from being read.
    /// </summary>
    [Serializable]
    public class Hais
    {
        public Hai[] hais;
    }

    [Serializable]
    public class Hai
    {
        public long id;//头发ID
        public string hairstylepicture;
        public string azhairstyleaddress;
        public string ioshairstyleaddress;
        public int type;
    }

    [Serializable]
    public class Collect
    {
        public Col[] ret;
    }

    [Serializable]
    public class Col
    {
        /// <summary>
        /// cid is a string here and names the list item, while commoditymodel carries the numeric
        /// ids copied into Commodity_Cloth.
        /// </summary>
        public string id;
        public string cid;
        public string uid;
        public string urlImg;
        public string gid;
        public Commoditymodel commoditymodel;
    }

    [Serializable]
    public class Commoditymodel
    {
        public long id;
        public int cid;
        public int gid;
        public string azmodel;
        public string iosmodel;
        public int belongto;
        public int state;
    }
    #endregion

}
