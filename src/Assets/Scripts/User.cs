/*
 * Holds per-user state as a singleton: IDs, flags, download handles and the body-shape sliders.
 * OnPointerClick resets the sliders to fixed defaults. SaveModleInformation closes the left-side
 * panels and starts a coroutine that sends the slider values with selfID as a GET query, then
 * reports the outcome through ShowEveryMessage. ReceivePath turns a photo path into a full URL for
 * WebCam, or reports an empty path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class User: SingleMode<User>
{
    public GameObject commodityParentPool;
    public Canvas canvas;
    public GameObject allGameObject;
    public GameObject human;
    public GameObject other;
    public GameObject Content;

    public List<long> c_idList = new List<long>();
    public int isVip;
    public bool isPhoneUser;
    public bool isBindPhone;
    public bool isQQWeiXinDouYinLogin;
    public string selfID = "203.0.113.10/facemall.png";

    public string s_androidaddress;
    public static bool isKouHong = false;

    public long s_id = -1;                 //衣服id
    public long s_btid = -1;
    public long ms_sid = -1;
    public int s_type = -1;
    public List<long> commodityXianIDs = new List<long>();
    public List<long> commodityXianIDsRecommend = new List<long>();

    public List<long> hairIDs = new List<long>();

    public long h_id = 6;                 //发型ID
    public Dictionary<long, string> c_idTocc_id = new Dictionary<long, string>();
    public List<long> longC_ids = new List<long>();

    /// <summary>
    /// Not the request used by UpdateModelInformation, which declares its own local uwr.
    /// </summary>
    public UnityWebRequest uwr;

    public AssetBundle abSkin;
    public GameObject skinPrefab;
    public GameObject skinGO;

    public UnityWebRequest uwrSkin;

    private float timer = 0;

    public string url;
    public string origionUrl;//拍照返回的路径

    public string hairActiveName;

    public bool isDownLoading;
    public bool isDownLoadingHair;

    //身材数值参数
    public Slider height;
    public Slider weight;
    public Slider cup;
    public Slider shoulder;
    public Slider waist;
    public Slider legwidth;
    public Slider bottock;
    public Slider legheight;

    public Transform transform_Hair;

    public GameObject panel_ShowLoadingFace;

    public Texture2D texture2DFace;

    public void OnPointerClick()
    {
        // Setting Slider.value clamps to the slider's range and raises onValueChanged, so
        // listeners see each default as if the user had moved the slider.
        height.value = 165;
        weight.value = 67;
        cup.value = 60;
        shoulder.value = 42;
        waist.value = 76 ;
        legwidth.value = 45;
        bottock.value = 93;
        legheight.value = 90;
    }

    public void ReceivePath(string path)
    {
        // A non-empty path gets a fixed prefix to form origionUrl and goes to WebCam. An empty one
        // shows a raised failure tip and closes the face-loading panel.
        if (path.Length > 0)
        {
            origionUrl = "203.0.113.10/"+path+"";
            SingleMode<WebCam>.Instance.OnBtn_Photo(origionUrl);
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("拍照失败,请重新拍照",true);
            panel_ShowLoadingFace.SetActive(false);
        }
    }


    private void Awake()
    {
       
    }

    void Update()
    {

    }


    public void SaveModleInformation()
    {
        // With no network the method returns before touching any panel and shows only the fixed
        // network tip.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }

        // Puts the model back at its parent's origin, turned 180 degrees about the vertical axis.
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180, 0);
        SingleMode<Panel_Left>.Instance.panel_Figure.SetActive(false);
        SingleMode<Panel_Left>.Instance.isFigure = false;
        // isShow is flipped, not cleared, so the left panel ends up shown if it was hidden before
        // this call.
        SingleMode<Panel_Left>.Instance.isShow = !SingleMode<Panel_Left>.Instance.isShow;
        SingleMode<Panel_Left>.Instance.panel_Left.SetActive(SingleMode<Panel_Left>.Instance.isShow);
        SingleMode<Panel_Left>.Instance.panel_SaveModel.SetActive(false);

        SingleMode<Panel_Left>.Instance.panel_Hair.SetActive(false);
        SingleMode<Panel_Left>.Instance.isShowHair = false;

        SingleMode<Panel_Left>.Instance.panel_Collect.SetActive(false);
        SingleMode<Panel_Left>.Instance.isCollect = false;

        StartCoroutine(UpdateModelInformation());
    }

    IEnumerator UpdateModelInformation()
    {
      
        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/dressinginformation/keepyourfigure?height="
            + height.value + "&weight=" + weight.value + "&shoulderwidth=" + shoulder.value
            + "&cup=" + cup.value + "&thewaist=" + waist.value + "&hipline=" + bottock.value
            + "&thigh=" + legwidth.value + "&leglength=" + legheight.value + "&uid=" + SingleMode<User>.Instance.selfID);

        yield return uwr.SendWebRequest();

        // The body is parsed only when the request reports no error; on any error the result stays
        // null and the failure tip is shown.
        UpdateModelInformationResult updateModelInformationResult = string.IsNullOrEmpty(uwr.error) ? JsonUtility.FromJson<UpdateModelInformationResult>(uwr.downloadHandler.text) : null;
        // Disposed right after the text is read, since the parsed result no longer needs the
        // request.
        uwr.Dispose();

        // Success needs both a parsed reply and result true; a reply without a result key leaves
        // the field false and counts as failure.
        if (updateModelInformationResult != null && updateModelInformationResult.result)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("身材保存成功");
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("身材保存失败");
        }
    }

    /// <summary>
    /// JsonUtility fills the public result field by matching its name in the reply JSON.
    /// </summary>
    public class UpdateModelInformationResult
    {
        public bool result;
    }
}
