/*
 * Drives the photo and makeup screens. A photo URL is downloaded into originTexture and shown
 * full-width in img_Preview. A lipstick request posts the image URL and an r, g, b colour to a
 * service, decodes the returned base64 image into tex2DMeiZhuang, uploads it again and keeps the
 * URL the upload returns. isAlreadyKouHong decides whether confirm passes that URL or the original
 * photo URL to the Android activity. A photo must be loaded before a lipstick request, because the
 * decoded texture is first sized from originTexture. The remaining helpers build a key-sorted
 * query string and sign it with MD5, HMAC-SHA1 or HMAC-SHA256.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class WebCam : SingleMode<WebCam>
{
    public UnityEngine.UI.Button btn_MeiYan;
    public UnityEngine.UI.Button btn_ChongPai;
    public UnityEngine.UI.Button btn_QueDing;
    public UnityEngine.UI.Button btn_QvXiao;
    public UnityEngine.UI.Button btn_QueDing1;
    public UnityEngine.UI.Image img_Preview;
    public Texture2D originTexture;
    /// <summary>
    /// This is the URL confirm sends when no lipstick is applied. It is set from the photo URL in
    /// GetTexture, or from an upload response whose name lacks the _KouHong suffix.
    /// </summary>
    public string imgMeiyanUrl = string.Empty;
    /// <summary>
    /// This holds the URL returned by the lipstick upload. Confirm sends it only while
    /// isAlreadyKouHong is true.
    /// </summary>
    public string imgKouHongUrl = string.Empty;
    public bool isAlreadyMeiYan = false;
    /// <summary>
    /// This picks which URL confirm sends. A new photo and cancel both reset it to false, and a
    /// finished lipstick upload sets it to true.
    /// </summary>
    public bool isAlreadyKouHong = false;
    public Canvas canvas;
    public CanvasScaler canvasScaler;
    private float canvasWidth;
    private float canvasHeight;


    public string index_KouHong = "0";
    public string index_MeiYan = "0";

    public GameObject panel_MeiYan;
    public GameObject panel_TakePhoto;
    //美妆
    public GameObject panel_meiyan;
    //照片button面板
    public GameObject panel_Photo;
    //口红设置
    public Slider slider_KouHong;
    public GameObject panel_ShowLoadingMeiYan;
    private void Start()
    {
        btn_ChongPai.onClick.AddListener(() => { OnBtn_ChongPai(); });
        btn_MeiYan.onClick.AddListener(() => { OnBtn_MeiYan(); });
        // Both confirm buttons run the same handler.
        btn_QueDing.onClick.AddListener(() => { OnBtn_QueDing(); });
        btn_QvXiao.onClick.AddListener(() => { OnBtn_QvXiaoMeiYan(); });
        btn_QueDing1.onClick.AddListener(() => { OnBtn_QueDing(); });
    }
    /// <summary>
    /// 获取图片, oriUrl是原始图片的地址
    /// </summary>
    public void OnBtn_Photo(string oriUrl)
    {
        // The loading panel is shown before the download starts. Both the failure and success
        // paths of GetTexture hide it again.
        SingleMode<User>.Instance.panel_ShowLoadingFace.SetActive(true);
        StartCoroutine(GetTexture(oriUrl));
    }
    IEnumerator GetTexture(string origionUrl)
    {
        UnityWebRequest uwrOrigion = UnityWebRequestTexture.GetTexture(origionUrl);
        yield return uwrOrigion.SendWebRequest();
        // A missing texture is treated as a failed download. The routine shows a tooltip and stops
        // before touching the preview.
        Texture2D t2D2Origion = (uwrOrigion.downloadHandler as DownloadHandlerTexture).texture;
        //下载失败
        if (t2D2Origion == null)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("拍照失败,请重新拍照", true);
            SingleMode<User>.Instance.panel_ShowLoadingFace.SetActive(false);
            yield break;
        }
        img_Preview.gameObject.SetActive(true);
        originTexture = t2D2Origion;
        canvasWidth = canvas.GetComponent<RectTransform>().rect.width;
        // The preview fills the canvas width and keeps the photo's aspect. A 1080x1440 photo on a
        // 720-wide canvas becomes 720x960.
        img_Preview.rectTransform.sizeDelta = new Vector2(canvasWidth,
            t2D2Origion.height * canvasWidth / t2D2Origion.width);
        img_Preview.sprite =
            Sprite.Create(t2D2Origion, new UnityEngine.Rect(0, 0, t2D2Origion.width, t2D2Origion.height), Vector2.zero);
        panel_MeiYan.SetActive(true);
        panel_Photo.SetActive(true);
        panel_meiyan.SetActive(false);
        isAlreadyKouHong = false;
        imgMeiyanUrl = "http://" + origionUrl;
        SingleMode<User>.Instance.panel_ShowLoadingFace.SetActive(false);
    }
    private void OnBtn_ChongPai()
    {
        // Retake returns to the photo-taking panel and closes the preview screen.
        panel_TakePhoto.SetActive(true);
        panel_MeiYan.SetActive(false);
    }
    /// <summary>
    /// 美妆
    /// </summary>
    public void OnBtn_MeiYan()
    {
        panel_meiyan.SetActive(true);
        panel_Photo.SetActive(false);
    }
    /// <summary>
    /// 取消美妆
    /// </summary>
    public void OnBtn_QvXiaoMeiYan()
    {
        // Clearing the flag makes confirm fall back to imgMeiyanUrl. The preview reverts to
        // originTexture, while imgKouHongUrl keeps its value.
        isAlreadyKouHong = false;
        panel_meiyan.SetActive(false);
        panel_Photo.SetActive(true);
        img_Preview.sprite =
            Sprite.Create(originTexture, new UnityEngine.Rect(0, 0, originTexture.width, originTexture.height), Vector2.zero);
    }
    /// <summary>
    /// 确定美妆
    /// </summary>
    void OnBtn_QueDing()
    {
        // With no network it shows the default tooltip and returns before any Android call or
        // panel change.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }
        // This reads the static mActivity field of the Android activity class and calls its
        // unityForAndroid method with one string argument.
        AndroidJavaClass ajc = new AndroidJavaClass("com.rendano.MainActivity"); // 在androidy应用端的获取的代码目录，其下面有个静态变量mActivity  
        AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("mActivity");
        // The static User.isKouHong records which of the two images was sent.
        User.isKouHong = isAlreadyKouHong;
        if (isAlreadyKouHong)
        {
            jo.Call("unityForAndroid", imgKouHongUrl);
        }
        else
        {
            jo.Call("unityForAndroid", imgMeiyanUrl);
        }
        panel_meiyan.SetActive(false);
        panel_Photo.SetActive(true);
        panel_MeiYan.SetActive(false);
        // ChangeFace hides this panel when the face download finishes or fails.
        SingleMode<ShowEveryMessage>.Instance.loadFacePanel_Android.SetActive(true);
    }
    /// <summary>
    /// This posts the image URL and colour channels as form fields, passing the strings through
    /// unchanged.
    /// </summary>
    public void MeiZhuang(string url_Image, string r, string g, string b)
    {
        Dictionary<String, String> keyValuePairs = new Dictionary<string, string>();
        keyValuePairs.Add("url", url_Image);
        keyValuePairs.Add("r", r);
        keyValuePairs.Add("g", g);
        keyValuePairs.Add("b", b);
        StartCoroutine(RenLianMeiZhuang(keyValuePairs));
    }
    /// <summary>
    /// 获取毫秒级时间戳
    /// </summary>
    public string  GetTimeStampTotalMilliseconds()
    {
        // 1970-1-1 00:00:00 UTC起始时间
        DateTime timeStampStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);                                               //TimeSpan为时间跨度
        // This counts milliseconds from the Unix epoch in UTC. Convert.ToInt64 rounds to the
        // nearest value, so 1500.6 ms gives "1501".
        return Convert.ToInt64((DateTime.Now.ToUniversalTime() - timeStampStartTime).TotalMilliseconds).ToString();//相差时间
    }
    /// <summary>
    /// 获取秒级时间戳
    /// </summary>
    public string GetTimeStampTotalSeconds()
    {
        // 1970-1-1 00:00:00 UTC起始时间
        DateTime timeStampStartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);                                               //TimeSpan为时间跨度
        // This counts whole seconds from the Unix epoch, rounded rather than truncated: 10.6 s
        // gives "11".
        return Convert.ToInt64((DateTime.Now.ToUniversalTime() - timeStampStartTime).TotalSeconds).ToString();//相差时间
    }
    public class Data
    {
        public ResponseSuccessful Response;
    }

    public class ResponseSuccessful
    {
        public string ResultImage;

        public string RequestId;
    }

    /// <summary>
    /// Messages, Responses and Errors mirror an error reply shaped as Response.Error.Code and
    /// Message. Being Serializable lets JsonUtility fill the nested objects.
    /// </summary>
    [System.Serializable]
    public class Messages
    {
        public Responses Response;
    }

    [System.Serializable]
    public class Responses
    {
        public Errors Error;

        public string RequestId;
    }

    [System.Serializable]
    public class Errors
    {
        public string Code;

        public string Message;
    }
    /// <summary>
    /// This holds the decoded lipstick image between RenLianMeiZhuang and UpLoadServer, where it
    /// becomes the preview sprite.
    /// </summary>
    private Texture2D tex2DMeiZhuang;
    IEnumerator RenLianMeiZhuang(Dictionary<string, string> keyValues)
    {
        UnityWebRequest uwr = UnityWebRequest.Post("http://shop.example:8061/service/unity/chunse", keyValues);
        yield return uwr.SendWebRequest();
        // The body is parsed only when the request has no transport error. A service-level result
        // other than state "success" also counts as failure.
        MeiYanFace meiYanFace = string.IsNullOrEmpty(uwr.error) ? JsonUtility.FromJson<MeiYanFace>(uwr.downloadHandler.text) : null;
        if (meiYanFace != null && meiYanFace.state == "success")
        {
            // The texture starts at the photo's size. LoadImage then replaces its size and pixels
            // with the decoded image. Here imgurl carries the base64 image data itself.
            tex2DMeiZhuang = new Texture2D(originTexture.width, originTexture.height);
            byte[] imageBytes = Convert.FromBase64String(meiYanFace.imgurl);
            tex2DMeiZhuang.LoadImage(imageBytes);
            // The base64 data is uploaded again under the user id plus the _KouHong suffix, which
            // steers UpLoadServer into its lipstick branch.
            StartCoroutine(UpLoadServer(meiYanFace.imgurl, SingleMode<User>.Instance.selfID + "_KouHong"));
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("美妆失败，请重新试妆");
            // The failure path hides the makeup loading panel here; the success path hides it at
            // the end of UpLoadServer.
            panel_ShowLoadingMeiYan.SetActive(false);
        }
    }
    //将图片上传到服务器
    IEnumerator UpLoadServer(string base64, string imgname)
    {
        Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();
        keyValuePairs.Add("base64", base64);
        keyValuePairs.Add("userid", imgname);
        UnityWebRequest uwr = UnityWebRequest.Post("http://shop.example:8061/service/unity/imageUpload2", keyValuePairs);
        yield return uwr.SendWebRequest();
        // The upload reply's imgurl becomes the URL that confirm will later send.
        MeiYanFace meiYanFace = JsonUtility.FromJson<MeiYanFace>(uwr.downloadHandler.text);
        // Names with the _KouHong suffix store the URL as the lipstick image and set the flag.
        // Other names reset the panels to the photo view and store it as imgMeiyanUrl with the
        // flag cleared.
        if (imgname.EndsWith("_KouHong"))
        {
            isAlreadyKouHong = true;
            imgKouHongUrl = meiYanFace.imgurl;
            img_Preview.sprite =
          Sprite.Create(tex2DMeiZhuang, new UnityEngine.Rect(0, 0, tex2DMeiZhuang.width, tex2DMeiZhuang.height), Vector2.zero);
        }
        else
        {
            panel_MeiYan.SetActive(true);
            panel_Photo.SetActive(true);
            panel_meiyan.SetActive(false);
            imgMeiyanUrl = meiYanFace.imgurl;
            isAlreadyKouHong = false;
            img_Preview.sprite =
            Sprite.Create(tex2DMeiZhuang, new UnityEngine.Rect(0, 0, tex2DMeiZhuang.width, tex2DMeiZhuang.height), Vector2.zero);
        }
        panel_ShowLoadingMeiYan.SetActive(false);
    }
    /// <summary>
    /// The sorted query string gets "&amp;SecretKey=" plus the key appended. Its UTF-8 MD5 is
    /// returned as 32 upper-case hex characters, so {b:"2", a:"1"} with key k hashes
    /// "a=1&amp;b=2&amp;SecretKey=k".
    /// </summary>
    private string GetMD5Sign(Dictionary<string, string> dic, string key)
    {
        var paramsStr = GetParamSrc(dic);

        paramsStr = paramsStr + "&SecretKey=" + key;

        var md5 = MD5.Create();
        var bs = md5.ComputeHash((Encoding.UTF8).GetBytes(paramsStr));

        return string.Join("", bs.Select(v => v.ToString("x2"))).ToUpper();
    }

    /// <summary>
    /// 获取顺序部分的字符串
    /// </summary>
    private string GetParamSrc(Dictionary<string, string> paramsMap)
    {
        // Keys are ordered by the default string comparer, and pairs with null or empty values are
        // skipped.
        IOrderedEnumerable<KeyValuePair<string, string>> keyOrder = paramsMap.OrderBy(objDic => objDic.Key);

        StringBuilder codes = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in keyOrder)
        {
            var key = pair.Key;
            var value = pair.Value;
            if (string.IsNullOrEmpty(value))
            {
                continue;
            }
            codes.Append(key + "=" + value + "&");
        }
        // This drops the trailing '&'. If no pair was appended, because the dictionary is empty or
        // every value is empty, Substring(0, -1) throws ArgumentOutOfRangeException.
        var paramsStr = codes.ToString().Substring(0, codes.ToString().Length - 1);

        return paramsStr;
    }
    /// <summary>
    /// This takes the MD5 of the ASCII bytes, where non-ASCII characters become '?'. The 16-byte
    /// hash is written as 32 upper-case hex characters through a nibble table.
    /// </summary>
    private string GetMd5(string sDataIn)
    {
        char[] hexDigits = {'0', '1', '2', '3', '4', '5',
             '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F'};
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] bytes = Encoding.ASCII.GetBytes(sDataIn);
        byte[] data = md5.ComputeHash(bytes);
        int length = data.Length;
        char[] buffer = new char[length * 2];
        int k = 0;
        for (int i = 0; i < length; i++)
        {
            byte b = data[i];
            // The high nibble comes first, so byte 0x3C becomes '3' then 'C'.
            buffer[k++] = hexDigits[b >> 4 & 0xF];
            buffer[k++] = hexDigits[b & 0xF];
        }
        return new string(buffer);
    }
    /// <summary>
    /// HMACSHA1 hash值
    /// </summary>
    /// <param name="dic">参数键值对</param>
    /// <param name="secretKey">SecretKey</param>
    public string HMACSHA1Sign(Dictionary<string, string> dic, string secretKey)
    {
        // This computes HMAC-SHA1 over the sorted query string with a UTF-8 key. The 20-byte
        // digest is returned as 28 Base64 characters; the same value is computed once more for the
        // log.
        var paramsStr = GetParamSrc(dic);

        var keyBytes = System.Text.Encoding.UTF8.GetBytes(secretKey);
        var hmac = new HMACSHA1(keyBytes);
        var sampleBytes = System.Text.Encoding.UTF8.GetBytes(paramsStr);
        Debug.Log(Convert.ToBase64String(hmac.ComputeHash(sampleBytes)));
        return Convert.ToBase64String(hmac.ComputeHash(sampleBytes));
    }

    /// <summary>
    /// HAMC签算
    /// </summary>
    /// <param name="dic">参数键值对</param>
    /// <param name="secret">SecretKey</param>
    private string CreateToken(Dictionary<string, string> dic, string secret)
    {
        // This computes HMAC-SHA256 over the sorted query string using ASCII bytes for key and
        // message. A null secret becomes an empty key, and the 32-byte digest is returned as 44
        // Base64 characters.
        var paramsStr = GetParamSrc(dic);

        //加密key
        secret = secret ?? "";
        //创建ASCII字符的加密
        ASCIIEncoding encoding = new ASCIIEncoding();
        byte[] keyByte = encoding.GetBytes(secret);

        //待加密字符
        byte[] messageBytes = encoding.GetBytes(paramsStr);
        using (var hmacsha256 = new HMACSHA256(keyByte))
        {
            byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
            return Convert.ToBase64String(hashmessage);
        }
    }
    /// <summary>
    /// HAMC签算
    /// </summary>
    /// <param name="dic">参数键值对</param>
    /// <param name="SecretKey">SecretKey</param>
    public string Encrypt(Dictionary<string, string> dic, string SecretKey)
    {
        // This matches CreateToken but encodes with UTF-8 and returns the 32-byte digest as 64
        // lower-case hex characters.
        var paramsStr = GetParamSrc(dic);

        //加密key
        SecretKey = SecretKey ?? "";
        //创建UTF8字符的加密
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] keyByte = encoding.GetBytes(SecretKey);

        //待加密字符
        byte[] messageBytes = encoding.GetBytes(paramsStr);
        using (var hmacsha256 = new HMACSHA256(keyByte))
        {
            byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashmessage.Length; i++)
            {
                sb.Append(hashmessage[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
/// <summary>
/// This is the reply shape for both service calls. state is checked for "success", and imgurl holds
/// base64 image data from the makeup call and a URL from the upload call.
/// </summary>
public class MeiYanFace
{
    public string code;

    public string messgae;

    public string state;

    public string imgurl;
}
/// <summary>
/// ImgJson nests an Img under data beside a numeric ret and a msg. Being Serializable lets
/// JsonUtility fill the nested object.
/// </summary>
[System.Serializable]
public class ImgJson
{
    public int ret;

    public String msg;

    public Img data;
}
[System.Serializable]
public class Img
{
    public String image;
}
public class BeautifyData
{

    public string result;

    public string error_message;

    public int time_used;

}
