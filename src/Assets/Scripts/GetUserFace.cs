/*
 * Runs the fitting room inside a host Android activity. A request string of the form
 * "user&commodity&name" starts a chain of coroutines. The chain checks membership, fetches the
 * commodity's model record, and downloads its asset bundle onto either the body (User.human) or a
 * separate accessory stand. When there is no commodity, and again after each body item is shown,
 * the chain refetches the user's dressing record to reload hair, body sliders, the model picture
 * and body textures, and on the first run it builds a list of default garments. Which items stay
 * visible is decided by child names: a category prefix such as clothuppers or shoes, a composite
 * id, and "(Clone)". Shared state lives on the User singleton: c_idTocc_id, commodityXianIDs,
 * hairIDs and longC_ids. Each stage starts the next with StartCoroutine, and the request errors it
 * checks hide the loading indicator, show a tooltip and end the chain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.Linq;

public class GetUserFace : SingleMode<GetUserFace>
{
    //是否有模特图
    public bool isHaveFace = false;

    /// <summary>
    /// Controls the default-garment list built in ThreeImage. It stays true until every listed
    /// garment has been built, so a load that fails partway is cleared and rebuilt by the next
    /// figure refresh.
    /// </summary>
    [HideInInspector] public bool isFistThree = true;
    //存放服装模型
    [HideInInspector] public string c_model = string.Empty;
    public string current_pf_id;
    /// <summary>
    /// Model-picture URL from the latest dressing record. LoadModelData compares it with the
    /// default picture URL to decide isHaveFace and which picture to download.
    /// </summary>
    public string current_di_modelpictures;
    /// <summary>
    /// Hair id from the latest dressing record. It is copied into User.h_id before DownloadHair
    /// starts.
    /// </summary>
    public long current_h_id;
    public string current_di_fittingtimes;
    /// <summary>
    /// Commodity id parsed from the second '&amp;' part of the request string. GetModelInformations
    /// queries the model record with it and puts it in front of the model's gid to form c_id_g_id.
    /// </summary>
    public long c_id;
    /// <summary>
    /// Category code of the current commodity, taken from its model record. Codes 1 to 12 select a
    /// name prefix in DownloadCloth and ShowOrHide, while the C_Other value sends the item to the
    /// accessory stand instead of the body.
    /// </summary>
    public int c_belongto;
    /// <summary>
    /// For VIP users this holds the model record's state when the category is 4, and 0 otherwise.
    /// MatchCloth maps 1, 2, 3 and 4 to the Up, Down, UpDown and full body texture variants.
    /// </summary>
    public int c_4_belongto;
    /// <summary>
    /// Commodity name from the third request part. It is shown, shortened if long, as the accessory
    /// panel title.
    /// </summary>
    public string c_name;
    /// <summary>
    /// Model gid kept as a string, so that c_id + g_id concatenates the two ids rather than adding
    /// them.
    /// </summary>
    public string g_id;
    /// <summary>
    /// Composite key of the current commodity. For example, c_id 379 and gid 12 give "37912".
    /// Parsed to a long, it names the prefab and instance and keys every User collection that
    /// tracks worn items.
    /// </summary>
    public string c_id_g_id;
    /// <summary>
    /// Composite key of the commodity DownloadCloth last finished with. It is compared with the
    /// next accessory's key to decide whether the previous bundle is unloaded together with its
    /// objects.
    /// </summary>
    public string tempc_id_g_id;
    //女角色
    public GameObject rolewoman;
    /// <summary>
    /// Body mesh whose material slot 0 receives the model picture and slot 1 the body skin texture.
    /// Several methods replace slot 1 depending on what is worn.
    /// </summary>
    public GameObject humanbody;
    /// <summary>
    /// Accessory stand. It is shown instead of rolewoman when an item of category C_Other is
    /// displayed, and ReturnFromGoodsToH5 destroys all of its children.
    /// </summary>
    public GameObject other;
    /// <summary>
    /// Name prefix shared by ShowOrHide, MatchCloth and MatchBoots. It is the first five characters
    /// of a category prefix (cloth, shoes, boots) or, for prefixes shorter than five, the whole
    /// prefix.
    /// </summary>
    public string final;
    //模特图
    public GameObject saveUserModel;
    public GameObject saveUserFace;
    //模特图的的身高、体重
    public Slider height0;
    public Slider weight0;
    /// <summary>
    /// Bundle of the latest commodity download. DownloadCloth unloads it before each new request:
    /// with false, which keeps instances already on the figure, or with true, which also destroys
    /// them, when an accessory is re-requested.
    /// </summary>
    public AssetBundle ab;

    //衣服预制体
    public GameObject clothPrefab;
    //衣服实体
    public GameObject clothGO;
    /// <summary>
    /// Bundle of the latest hair download. ShowOrHideHair loads from it again when the chosen hair
    /// instance is no longer found under the body.
    /// </summary>
    public AssetBundle abHair;
    //预制体
    public GameObject hairPrefab;
    //实体
    public GameObject hairGO;
    //预制体存放父对象
    public Transform right_Parent;

    private int[] vs;

    //权值修改进度条
    public Slider height;
    public Slider weight;
    public Slider cup;
    public Slider shoulder;
    public Slider waist;
    public Slider legwidth;
    public Slider bottock;
    public Slider legheight;

    private int[] array;

    //用于展示商品
    public CanvasGroup canvasGroup_canvas;
    //用于展示配件
    public CanvasGroup canvasGroup_canvasOther;
    /// <summary>
    /// Accessory panel. Its title shows the commodity name, cut to 17 characters plus an ellipsis.
    /// </summary>
    public Panel_Other panel_Other;

    public Dictionary<int, int> keyValuePairs = new Dictionary<int, int>();

    //缓存会员
    public static bool isVip = false;

    #region Use Java in Android
    /// <summary>
    /// Host activity object used to hide the splash and to exit. It is set in Awake, so the
    /// coroutine started in Start and both return methods depend on Awake having run first.
    /// </summary>
    private AndroidJavaObject my_activity;
    #endregion

    /// <summary>
    /// Reads the host activity from the static mActivity field of its Java class, before anything
    /// else calls into it.
    /// </summary>
    private void Awake()
    {
        #region Use Java in Android
        AndroidJavaClass ajc = new AndroidJavaClass("com.rendano.MainActivity");
        my_activity = ajc.GetStatic<AndroidJavaObject>("mActivity");
        #endregion
    }

    // Start is called before the first frame update
    private void Start()
    {
        // The splash is hidden 0.5 seconds after Start rather than immediately; HideAndroidSplash
        // does the waiting.
        StartCoroutine(HideAndroidSplash());
    }

    private IEnumerator HideAndroidSplash()
    {
        yield return new WaitForSeconds(0.5f);
        my_activity.Call("OnHideSplash");
    }

    /// <summary>
    /// Leaves the fitting room while keeping downloaded clothes on the body. It clears the face
    /// flag, hides the face object and resets the figure's transform. It also turns off collecting,
    /// blocks the button for one second and asks the host activity to exit.
    /// </summary>
    public void ReturnFromClothsToH5(Button button)
    {
        isHaveFace = false;
        saveUserFace.SetActive(false);

        // Puts the figure back at its parent's origin, turned 180 degrees about Y, so the next
        // session starts from the same pose.
        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180f, 0);

        SingleMode<Panel_Left>.Instance.isCollect = false;
        // The button stays disabled until WaitEnableButton re-enables it one second later, so
        // repeated taps in that second do nothing.
        button.interactable = false;
        StartCoroutine(WaitEnableButton(button));

        my_activity.Call("Exit", "true");
    }

    /// <summary>
    /// Leaves after viewing accessories. Every child of the stand is destroyed, and its composite
    /// id is dropped from c_idTocc_id and commodityXianIDs, so trying that item again downloads it
    /// afresh.
    /// </summary>
    public void ReturnFromGoodsToH5(Button button)
    {
        // Iterates from the last child downwards, because DestroyImmediate removes each child at
        // once and would shift the indices of children not yet visited.
        for (int i = other.transform.childCount - 1; i >= 0; i--)
        {
            Transform item = other.transform.GetChild(i);
            // Every stand child must be named goods plus a number with an optional (Clone) suffix,
            // because long.Parse throws on anything else. For example, goods37912(Clone) gives
            // 37912.
            string temp1 = item.name.Replace("goods", string.Empty);
            string goodsID = temp1.Replace("(Clone)", string.Empty);
            if (SingleMode<User>.Instance.c_idTocc_id.ContainsKey(long.Parse(goodsID)))
            {
                SingleMode<User>.Instance.c_idTocc_id.Remove(long.Parse(goodsID));
            }
            if (SingleMode<User>.Instance.commodityXianIDs.Contains(long.Parse(goodsID)))
            {
                SingleMode<User>.Instance.commodityXianIDs.Remove(long.Parse(goodsID));
            }

            // DestroyImmediate, not Destroy, so the objects are already gone when
            // FreeMemoryImmediately runs below instead of lingering until the end of the frame.
            DestroyImmediate(item.gameObject);
        }

        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        isHaveFace = false;
        saveUserFace.SetActive(false);

        SingleMode<User>.Instance.human.transform.localPosition = Vector3.zero;
        SingleMode<User>.Instance.human.transform.localEulerAngles = new Vector3(0, 180f, 0);

        button.interactable = false;
        StartCoroutine(WaitEnableButton(button));

        my_activity.Call("Exit", "true");
    }

    private IEnumerator WaitEnableButton(Button button)
    {
        yield return new WaitForSeconds(1.0f);

        button.interactable = true;
    }

    #region Test

    /// <summary>
    /// Test entry points. They build the same "user&amp;commodity&amp;name" string the host passes
    /// and go through the normal request path.
    /// </summary>
    public void AD(string str)
    {
        GetDressupUrlByCommodityID("0123456789abcdef0123456789abcdef&" + str + "&终极战神终极战神终极战神终极战神终极战神终极战神终极战神");
    }

    /// <summary>
    /// A literal "null" in the commodity and name parts makes IsVip take the branch without a
    /// commodity, which only refreshes the user's figure.
    /// </summary>
    public void TestOpenFittingRoom()
    {
        GetDressupUrlByCommodityID("0123456789abcdef0123456789abcdef" + "&null" + "&null");
    }

    public void TestTryOnCommodity(string str, int c_4_belonto)
    {
        GetDressupUrlByCommodityID("0123456789abcdef0123456789abcdef&" + str + "&终极战神终极战神终极战神终极战神终极战神终极战神终极战神");
    }

    /// <summary>
    /// Keyboard shortcuts. Space opens the room without a commodity. The number-pad keys, the
    /// top-row digit keys and A and B try on fixed commodity ids through TestTryOnCommodity.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TestOpenFittingRoom();
        }

        if (Input.GetKeyDown(KeyCode.Keypad0))
        {
            TestTryOnCommodity("379", 2);
        }
        if (Input.GetKeyDown(KeyCode.Keypad1))
        {
            TestTryOnCommodity("382", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            TestTryOnCommodity("64", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            TestTryOnCommodity("65", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            TestTryOnCommodity("67", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            TestTryOnCommodity("66", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            TestTryOnCommodity("77", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            TestTryOnCommodity("78", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            TestTryOnCommodity("79", 1);
        }
        if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            TestTryOnCommodity("80", 2);
        }

        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            TestTryOnCommodity("17", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            TestTryOnCommodity("7", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            TestTryOnCommodity("2", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            TestTryOnCommodity("6", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            TestTryOnCommodity("34", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            TestTryOnCommodity("35", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            TestTryOnCommodity("10", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            TestTryOnCommodity("19", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            TestTryOnCommodity("50", 0);
        }
        if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            TestTryOnCommodity("46", 0);
        }

        if (Input.GetKeyDown(KeyCode.A))
        {
            TestTryOnCommodity("42", 0);
        }

        if (Input.GetKeyDown(KeyCode.B))
        {
            TestTryOnCommodity("44", 0);
        }

    }
    #endregion

    #region 通过大数据更新用户信息
    /// <summary>
    /// First stage of the figure refresh, running GetUserInformations → DownloadHair →
    /// ShowOrHideHair → LoadModelData → ThreeImage. When isDressNull is true, this stage shows the
    /// loading indicator and ThreeImage hides it at the end. Here the dressing record is read only
    /// for its hair id.
    /// </summary>
    private IEnumerator GetUserInformations(bool isDressNull)
    {
        if (isDressNull)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTipLoading();
        }

        //开始搭配人台
        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/dressinginformation/find/" + SingleMode<User>.Instance.selfID);
        // The request is keyed by User.selfID, which IsVip set from the first part of the request
        // string.
        yield return uwr.SendWebRequest();
        //加载失败：提示网络错误，下次打开重新加载
        if (!string.IsNullOrEmpty(uwr.error))
        {
            // On a request error the indicator is closed and a tooltip is shown, and none of the
            // later stages run.
            SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            yield break;
        }
        var jsonData = uwr.downloadHandler.text;
        // JsonUtility fills Dressinginformation fields whose names match JSON keys exactly; keys
        // without a matching field are ignored.
        Dressinginformation dressinginformation = JsonUtility.FromJson<Dressinginformation>(jsonData);
        //得到用户的头发id
        current_h_id = dressinginformation.hid;
        // The id is also stored in User.h_id, and the download below reads it back from there.
        SingleMode<User>.Instance.h_id = current_h_id;
        StartCoroutine(DownloadHair(SingleMode<User>.Instance.h_id, isDressNull));
    }
    #endregion

    #region 下载头发模型
    /// <summary>
    /// Downloads the hair bundle for the user's hair id only if that id is not yet in User.hairIDs.
    /// It then lets ShowOrHideHair choose which hair child under the body is visible.
    /// </summary>
    private IEnumerator DownloadHair(long user_hid, bool isDressNull)
    {
        //解决男头发问题
        if (abHair != null)
        {
            // Unload(false) releases the previous bundle's data but keeps hair objects that were
            // already instantiated from it.
            abHair.Unload(false);
        }

        // Both folder and file are named hair plus the id; for example, id 12 gives
        // .../hair12/hair12.hair.
        string url = "203.0.113.10/HairModelRENDANO/hair" + user_hid + "/hair" + user_hid + ".hair";
        //防止重复下载
        if (SingleMode<User>.Instance.hairIDs.Contains(user_hid))
        {
            // The id is already known, so the method waits one frame and falls through to
            // ShowOrHideHair, which reuses or rebuilds the instance.
            yield return null;
        }
        else
        {
            // The id is recorded before the request, so a second call during the download skips
            // it. It is removed again if the bundle comes back null, so a later refresh retries.
            SingleMode<User>.Instance.hairIDs.Add(user_hid);
            UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(url);
            yield return uwr.SendWebRequest();
            abHair = (uwr.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            //下载失败：可以重新下载
            if (abHair == null)
            {
                SingleMode<User>.Instance.hairIDs.Remove(user_hid);
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                yield break;
            }
            // The asset inside the bundle must be named hair plus the id.
            hairPrefab = abHair.LoadAsset<GameObject>("hair" + user_hid);
            hairGO = Instantiate(hairPrefab);
            // The fresh instance's world position, scale and rotation are saved before reparenting
            // and then written as local values. The prefab's authored offsets therefore become
            // offsets relative to User.human.
            Vector3 tempPosition = hairGO.transform.position;
            Vector3 tempScale = hairGO.transform.localScale;
            Quaternion tempQuaternion = hairGO.transform.rotation;
            hairGO.transform.SetParent(SingleMode<User>.Instance.human.transform);
            hairGO.transform.localPosition = tempPosition;
            hairGO.transform.localScale = tempScale;
            hairGO.transform.localRotation = tempQuaternion;
        }
        ShowOrHideHair(user_hid, isDressNull);
    }

    #region 展示或隐藏头发
    /// <summary>
    /// Makes the hair with hairID the only hair shown under User.human. It recreates the instance
    /// from abHair if it is missing, hides all hair, and shows the chosen one at the hair anchor.
    /// Other numbered hair instances are destroyed and forgotten. The method then continues the
    /// refresh with LoadModelData.
    /// </summary>
    public void ShowOrHideHair(long hairID, bool isDressNull)
    {
        if (SingleMode<User>.Instance.hairIDs.Contains(hairID))
        {
            //防止已经被销毁掉了，重新赋值
            bool isHave = false;
            // Matching on hair<id>(Clone) instead of hair<id> keeps id 1 from matching
            // hair12(Clone), because the character after hair1 must be the opening parenthesis.
            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                if (item.name.StartsWith("hair" + hairID + "(Clone)"))
                {
                    isHave = true;
                    item.gameObject.SetActive(true);
                }
            }

            if (isHave == false)
            {
                // Rebuilds from abHair, the bundle of the most recent hair download.
                hairPrefab = abHair.LoadAsset<GameObject>("hair" + hairID);
                hairGO = Instantiate(hairPrefab);

                Vector3 tempPosition = hairGO.transform.position;
                Vector3 tempScale = hairGO.transform.localScale;
                Quaternion tempQuaternion = hairGO.transform.rotation;
                hairGO.transform.SetParent(SingleMode<User>.Instance.human.transform);
                hairGO.transform.localPosition = tempPosition;
                hairGO.transform.localScale = tempScale;
                hairGO.transform.localRotation = tempQuaternion;
            }
        }

        // Every hair child is hidden first, including one named plain "hair", so only the chosen
        // one is active after the next loop.
        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            if (item.name.StartsWith("hair"))
            {
                item.gameObject.SetActive(false);
            }
        }

        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            if (item.name.StartsWith("hair" + hairID + "(Clone)"))
            {
                // Aligns the shown hair with User.transform_Hair's local position, replacing the
                // offset it got at instantiation.
                item.transform.localPosition = SingleMode<User>.Instance.transform_Hair.localPosition;
                item.gameObject.SetActive(true);
            }
            else if (item.name.StartsWith("hair") && !item.name.StartsWith("hair" + hairID + "(Clone)") && !item.name.Equals("hair"))
            {
                // Recovers the id from the name (hair7(Clone) gives 7) and removes it from
                // hairIDs, so that hair is downloaded again when next needed. Every other hair
                // child must follow this pattern for long.Parse to succeed.
                string temp = item.name.Replace("(Clone)", string.Empty);
                string hID = temp.Replace("hair", string.Empty);
                if (SingleMode<User>.Instance.hairIDs.Contains(long.Parse(hID)))
                {
                    SingleMode<User>.Instance.hairIDs.Remove(long.Parse(hID));
                }
                // Destroy takes effect at the end of the frame, so the child list being iterated
                // does not change during the loop.
                Destroy(item.gameObject);
            }
        }

        // The refresh continues here in every case, whether or not hairID was in hairIDs.
        StartCoroutine(LoadModelData(isDressNull));
    }
    #endregion
    #endregion

    #region 获取已试衣角色信息（获取权值信息）
    /// <summary>
    /// Second stage of the figure refresh. It requests the same dressing record again for body
    /// measurements and the model picture, sets the sliders, chooses the picture and the body
    /// texture, and then starts ThreeImage.
    /// </summary>
    private IEnumerator LoadModelData(bool isDressNull)
    {
        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/dressinginformation/find/" + SingleMode<User>.Instance.selfID);
        yield return uwr.SendWebRequest();
        //加载失败：提示网络错误，下次打开重新加载
        if (!string.IsNullOrEmpty(uwr.error))
        {
            SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            yield break;
        }
        var jsonData = uwr.downloadHandler.text;
        Dressinginformation dressinginformation = JsonUtility.FromJson<Dressinginformation>(jsonData);
        //身高
        height.value = dressinginformation.height;
        //体重
        weight.value = dressinginformation.weight;
        //肩宽
        shoulder.value = dressinginformation.shoulderwidth;
        //罩杯
        cup.value = dressinginformation.cup;
        //腰围
        waist.value = dressinginformation.thewaist;
        //臀围
        bottock.value = dressinginformation.hipline;
        //腿长
        legheight.value = dressinginformation.leglength;
        //腿宽
        legwidth.value = dressinginformation.thigh;

        current_di_modelpictures = dressinginformation.modelpictures;

        // A non-empty picture that differs from the default one counts as the user's own model
        // picture. The resulting isHaveFace then selects the "dress" variants of body textures
        // here and in the Match methods.
        if (current_di_modelpictures.Length > 0 && current_di_modelpictures != "203.0.113.10/facemall.png")
        {
            isHaveFace = true;
            // User.url always holds the picture URL that is applied: the user's own picture or the
            // default one.
            SingleMode<User>.Instance.url = current_di_modelpictures;
            // The picture loads in its own coroutine. The body texture below is set without
            // waiting for it.
            StartCoroutine(DownLoad_User_Havemodelpictures(current_di_modelpictures));
        }
        else
        {
            isHaveFace = false;
            SingleMode<User>.Instance.url = "203.0.113.10/facemall.png";
            StartCoroutine(DownLoad_User_NoHavemodelpictures("203.0.113.10/facemall.png"));//ok
        }

        //根据模特图来更换脸部皮肤
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        // Renderer.materials returns this renderer's own material instances, so changing
        // mainTexture on an element affects only this body.
        Material[] mat = mesh.materials;

        //查看内衣是否存在，存在则不换脸部皮肤
        bool isHaveClothUnderWear = false;
        // While an underwear child is present, its body texture is left as MatchCloth chose it.
        // The base texture is restored only when no underwear is worn.
        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            if (item.name.StartsWith("clothunderwear"))
            {
                isHaveClothUnderWear = true;
                break;
            }
        }

        if (isHaveFace)
        {
            if (isHaveClothUnderWear)
            {

            }
            else
            {
                // With a model picture, the dress variant of the skin goes into slot 1; the else
                // branch below uses the plain one.
                mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
            }
                
        }
        else
        {
            if (isHaveClothUnderWear)
            {
                
            }
            else
            {
                mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
            }
        }

        //加载默认衣服
        StartCoroutine(ThreeImage(isDressNull));
    }

    //获取默认服装
    private IEnumerator ThreeImage(bool isDressNull)
    {
        //去除默认加载的衣服
        if (isFistThree)
        {
            // Clears earlier entries, including partial ones from a failed attempt, before the
            // list is rebuilt.
            for (int i = right_Parent.childCount - 1; i >= 0; i--)
            {
                DestroyObject(right_Parent.GetChild(i).gameObject);
            }

            // The default garments come from a fixed list endpoint.
            UnityWebRequest uwr1 = UnityWebRequest.Get("http://mall.example:9090/back/sztj/lst/13800000000");
            yield return uwr1.SendWebRequest();
            //加载失败：默认服装下次打开重新加载
            if (!string.IsNullOrEmpty(uwr1.error))
            {
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                yield break;
            }
            //转一下为Class
            var jsonData1 = "{\"clos\":" + uwr1.downloadHandler.text + "}";
            // JsonUtility cannot parse a top-level JSON array, so the response is first wrapped as
            // the clos field of a Cloths object. For example, [{...}] becomes {"clos":[{...}]}.
            Cloths cloths = JsonUtility.FromJson<Cloths>(jsonData1);
            for (int i = 0; i < cloths.clos.Length; i++)
            {
                // Each entry gets a Cloth prefab under right_Parent, named by its gid.
                GameObject clothPrefab = Resources.Load<GameObject>("Prefabs/Cloth/Cloth");
                GameObject clothInstantiate = Instantiate(clothPrefab, right_Parent);
                clothInstantiate.name = cloths.clos[i].gid.ToString();
                // Requests run one after another: the thumbnail, then the model record, before the
                // next entry starts.
                UnityWebRequest uwr2 = UnityWebRequestTexture.GetTexture(cloths.clos[i].pic);
                yield return uwr2.SendWebRequest();
                clothInstantiate.transform.GetComponent<RawImage>().texture = (uwr2.downloadHandler as DownloadHandlerTexture).texture;
                UnityWebRequest uwr3 = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/commoditymodel/find2/" + cloths.clos[i].gid);
                yield return uwr3.SendWebRequest();
                // A failed model lookup ends the loop with isFistThree still true, so the next
                // refresh clears these entries and starts over.
                if (!string.IsNullOrEmpty(uwr3.error))
                {
                    SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
                    SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                    yield break;
                }
                Commoditymodel commoditymodel3 = JsonUtility.FromJson<Commoditymodel>(uwr3.downloadHandler.text);
                Commodity_Cloth commComponent = clothInstantiate.GetComponent<Commodity_Cloth>();
                commComponent.c_model = commoditymodel3.azmodel;
                commComponent.g_id = commoditymodel3.gid.ToString();
                commComponent.c_belongto = commoditymodel3.belongto;
                // String concatenation of the list gid and the model gid string. For example, 17
                // and "5" give "175", the same composite form as c_id_g_id in
                // GetModelInformations.
                commComponent.c_id_g_id = cloths.clos[i].gid + commComponent.g_id;
                commComponent.state = commoditymodel3.state;
            }

            // Cleared only after every entry has been built, so later refreshes skip the list.
            isFistThree = false;
        }

        // Closes the indicator that GetUserInformations opened when isDressNull was true.
        if (isDressNull)
        {
            SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
        }
        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
    }
    #endregion


    #region 获取是否配件
    /// <summary>
    /// Fetches the current commodity's model record and stores its bundle URL, gid, category and
    /// composite key. Accessories then switch to the stand canvas and download at once. Other items
    /// switch to the goods canvas and download only for VIP users.
    /// </summary>
    private IEnumerator GetModelInformations()
    {
        #region 获取试衣URL
        //获取c_model
        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/commoditymodel/find2/" + c_id);
        yield return uwr.SendWebRequest();
        //加载失败：提示网络错误，可以重新试穿
        if (!string.IsNullOrEmpty(uwr.error))
        {
            SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            yield break;
        }
        var jsonData = uwr.downloadHandler.text;
        Commoditymodel commoditymodel = JsonUtility.FromJson<Commoditymodel>(jsonData);
        // azmodel is the bundle URL passed to DownloadCloth.
        c_model = commoditymodel.azmodel;
        g_id = commoditymodel.gid.ToString();
        c_belongto = commoditymodel.belongto;
        // long + string concatenates: c_id 379 and gid "12" give "37912", which DownloadCloth
        // receives parsed back to a long.
        c_id_g_id = c_id + g_id;
        #endregion

        // Items of category C_Other go to the stand without the VIP check applied to body items.
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
        {
            // Each canvas is switched by sorting order, alpha and active state together, so the
            // hidden one neither draws nor sits above the shown one.
            canvasGroup_canvas.transform.GetComponent<Canvas>().sortingOrder = -1;
            canvasGroup_canvas.alpha = 0;
            canvasGroup_canvas.gameObject.SetActive(false);

            canvasGroup_canvasOther.gameObject.SetActive(true);
            canvasGroup_canvasOther.transform.GetComponent<Canvas>().sortingOrder = 0;
            canvasGroup_canvasOther.alpha = 1;

            rolewoman.SetActive(false);
            other.SetActive(true);

            // Names longer than 17 characters are cut to their first 17 characters plus "...", so
            // a 20-character name loses its last three. A null name is passed through as null.
            panel_Other.c_name.text = (c_name != null && c_name.Length > 17) ? c_name.Substring(0, 17) + "..." : c_name;//表示配件，要做特殊处理

            //下载模型
            StartCoroutine(DownloadCloth(c_model, long.Parse(c_id_g_id), c_belongto, c_4_belongto));
        }
        else
        {
            canvasGroup_canvas.gameObject.SetActive(true);
            canvasGroup_canvas.transform.GetComponent<Canvas>().sortingOrder = 0;
            canvasGroup_canvas.alpha = 1;

            canvasGroup_canvasOther.transform.GetComponent<Canvas>().sortingOrder = -1;
            canvasGroup_canvasOther.alpha = 0;
            canvasGroup_canvasOther.gameObject.SetActive(false);

            rolewoman.SetActive(true);
            other.SetActive(false);

            // isVip was stored by IsVip earlier in the same request chain.
            if (isVip)
            {
                //为下上衣下装服使用
                if (c_belongto == 4)
                {
                    // For underwear, the record's state becomes the coverage code that MatchCloth
                    // maps to texture variants.
                    c_4_belongto = commoditymodel.state;
                }
                else 
                {
                    c_4_belongto = 0;
                }
                //下载模型
                StartCoroutine(DownloadCloth(c_model, long.Parse(c_id_g_id), c_belongto, c_4_belongto));
            }       
            else
            {
                // Non-members get a recharge prompt and no download. The indicator is closed here
                // because no later stage runs.
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoading();
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip("请充值会员使用试衣功能！");
                yield return null;
            }
        }
    }
    #endregion

    #region 根据商品查试衣URL
    /// <summary>
    /// Entry point for a "user&amp;commodity&amp;name" request. It closes the figure panel if it is
    /// open, and stops with a tooltip when no network is reachable. Otherwise it shows the loading
    /// indicator and passes the string on to IsVip.
    /// </summary>
    private void GetDressupUrlByCommodityID(string str)
    {
        SingleMode<Panel_Left>.Instance.isCollectLoading = false;
        if (SingleMode<Panel_Left>.Instance.isFigure)
        {
            SingleMode<Panel_Left>.Instance.ShowOrHidePanelLeft();
        }

        // internetReachability only reports whether a network is available, not whether the server
        // answers; request errors are handled in the later stages.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
            return;
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTipLoading();
        }

        StartCoroutine(IsVip(str));
    }

    /// <summary>
    /// Splits the request, stores the user id in User.selfID and refreshes the static isVip flag.
    /// It then either refreshes the figure only or starts the commodity lookup.
    /// </summary>
    private IEnumerator IsVip(string str)
    {
        // At least three parts are required, since vs[1] and vs[2] are read directly. For example,
        // "u1&379&Shirt" gives user u1, commodity 379 and name Shirt.
        string[] vs = str.Split('&');
        SingleMode<User>.Instance.selfID = vs[0];

        #region 判断是否会员
        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/user/vip/" + SingleMode<User>.Instance.selfID);
        // The flag is stored before the branch, so GetModelInformations, started below, reads the
        // current value.
        yield return uwr.SendWebRequest();
        var jsonData = uwr.downloadHandler.text;
        Xywfu_aremembers xywfu_Aremembers = JsonUtility.FromJson<Xywfu_aremembers>(jsonData);
        isVip = xywfu_Aremembers.vip;
        #endregion

        // Either part being the text "null" means no commodity. The goods canvas is shown, the
        // stand is hidden and only the figure is refreshed, with the loading indicator.
        if (vs[1] == "null" || vs[2] == "null")
        {
            //展示商品
            canvasGroup_canvas.gameObject.SetActive(true);

            //加载默认搭配
            StartCoroutine(GetUserInformations(true));

            canvasGroup_canvas.transform.GetComponent<Canvas>().sortingOrder = 0;
            canvasGroup_canvas.alpha = 1;

            canvasGroup_canvasOther.transform.GetComponent<Canvas>().sortingOrder = -1;
            canvasGroup_canvasOther.alpha = 0;
            canvasGroup_canvasOther.gameObject.SetActive(false);

            rolewoman.SetActive(true);
            other.SetActive(false);
        }
        else
        {
            // long.Parse requires the commodity part to be numeric.
            c_id = long.Parse(vs[1]);
            c_name = vs[2];
            //根据商品查url
            StartCoroutine(GetModelInformations());
        }
    }
    #endregion

    #region 下载商品模型
    /// <summary>
    /// Brings a commodity onto the body or the stand. It registers the composite id and downloads
    /// and instantiates the bundle when the id is not in commodityXianIDs. It then adjusts bags,
    /// feet and garment shapes, calls ShowOrHide and finally records the id in tempc_id_g_id.
    /// </summary>
    private IEnumerator DownloadCloth(string dressURL, long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTipLoadingOther();
        }

        // When the same accessory is re-requested after its id was trimmed from commodityXianIDs,
        // its bundle is unloaded with true, destroying the objects loaded from it before the fresh
        // download. In every other case Unload(false) keeps the existing instances.
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other && tempc_id_g_id == c_id_c_g_id.ToString() && ab != null && !SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            //防止配件不会重新下载
            ab.Unload(true);
        }
        else if (ab != null)
        {
            ab.Unload(false);
        }

        //已试穿衣服全部存到字典里，这个字典是总的，当选择衣服的时候，会将已试穿的衣服进行匹配，如果匹配不上就销毁，匹配上了就显示，而且字典有去重功能
        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            // c_idTocc_id maps each worn composite id to its category as a string, for example
            // 37912 → "1". The Match methods read it to find older items to reshow or destroy.
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }

        string temp = string.Empty;

        //防止多次循环试穿商品，如果已经下载体型，则跳过去，这个和上面字典需要分开才行
        if (!SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            // Added before the download so that overlapping calls skip downloading. It is removed
            // again on failure so the item can be retried.
            SingleMode<User>.Instance.commodityXianIDs.Add(c_id_c_g_id);
            UnityWebRequest uwr = SingleMode<User>.Instance.uwr = UnityWebRequest.GetAssetBundle(dressURL);
            yield return uwr.SendWebRequest();
            ab = (uwr.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
            // Disposed once the bundle reference has been taken from the handler.
            uwr.Dispose();
            //下载失败：可以重新下载
            if (ab == null)
            {
                SingleMode<User>.Instance.commodityXianIDs.Remove(c_id_c_g_id);
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                yield break;
            }

            // Maps the category code to the prefab-name prefix; ShowOrHide repeats the same table.
            // Any other code leaves the prefix empty.
            switch (c_belongto)
            {
                case 1:
                    temp = "clothuppers";
                    break;
                case 2:
                    temp = "clothbottoms";
                    break;
                case 3:
                    temp = "clothsuit";
                    break;
                case 4:
                    temp = "clothunderwear";
                    break;
                case 5:
                    temp = "shoeslow";
                    break;
                case 6:
                    temp = "shoesmiddle";
                    break;
                case 7:
                    temp = "shoeshigh";
                    break;
                case 8:
                    temp = "bag";
                    break;
                case 9:
                    temp = "sunglasses";
                    break;
                case 10:
                    temp = "hat";
                    break;
                case 11:
                    temp = "goods";
                    break;
                case 12:
                    temp = "boots";
                    break;
            }

            // Assets are named prefix plus composite id. Category 1 with id 37912 loads
            // clothuppers37912, and the instance is named clothuppers37912(Clone), which the later
            // name matching relies on.
            clothPrefab = ab.LoadAsset<GameObject>(temp + c_id_c_g_id);
            clothGO = Instantiate(clothPrefab);
            // As with hair, the instance's world transform values become its local values after
            // reparenting under the stand or the body.
            Vector3 _position = clothGO.transform.position;
            Vector3 _localScale = clothGO.transform.localScale;
            Quaternion _quaternion = clothGO.transform.rotation;

            if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {
                clothGO.transform.SetParent(SingleMode<User>.Instance.other.transform);
                clothGO.transform.localPosition = _position;
                clothGO.transform.localScale = _localScale;
                clothGO.transform.localRotation = _quaternion;
                clothGO.AddComponent<RotateModelOther>();
            }
            else
            {
                clothGO.transform.SetParent(SingleMode<User>.Instance.human.transform);
                clothGO.transform.localPosition = _position;
                clothGO.transform.localScale = _localScale;
                clothGO.transform.localRotation = _quaternion;

                //获得衣服的姿态
                if (c_belongto == 8)
                {
                    // For a bag (category 8), the only garment or boots child left active is the
                    // one named exactly "cloth". The new bag is named bag… and is not touched by
                    // this loop.
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("cloth") || item.name.StartsWith("boots"))
                        {
                            if (item.name == "cloth")
                            {
                                item.gameObject.SetActive(true);
                            }
                            else
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                else
                {
                    //如果倒数第二个子物体是包包，配戴鞋子、眼镜、帽子时不再隐藏包包
                    bool isDisplayState = false;
                    // SetParent appended the new item as the last child, so index childCount − 2
                    // is the child that was last before it. If that child is a bag and the new
                    // item is a shoe (5 to 7), sunglasses (9) or a hat (10), bags stay as they
                    // are.
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.GetSiblingIndex() == SingleMode<User>.Instance.human.transform.childCount - 2 && item.name.StartsWith("bag"))
                        {
                            isDisplayState = true;
                        }
                    }
                    //手机已经放在倒数第二个子物体了
                    if (isDisplayState && (c_belongto == 5 || c_belongto == 6 || c_belongto == 7 || c_belongto == 9 || c_belongto == 10))
                    {

                    }
                    else
                    {
                        // Otherwise every bag, and the plain "cloth" child if it is active, is
                        // hidden.
                        foreach (Transform item in SingleMode<User>.Instance.human.transform)
                        {
                            if (item.name.StartsWith("bag") || (item.name.Equals("cloth") && item.gameObject.activeSelf))
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                    }

                    //解决人物有大脚PL
                    if (c_belongto == 5)
                    {
                        // Foot blend shape per shoe category: low 0, middle 50, high 100, and
                        // boots (12) 0.
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0f);
                    }
                    if (c_belongto == 6)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 50f);
                    }
                    if (c_belongto == 7)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 100f);
                    }

                    //拖鞋（跟正常鞋框架一致）
                    if (c_belongto == 12)
                    {
                        SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0f);
                    }

                    // Copies the body's current shape onto every garment and boots child, so new
                    // items follow the body sliders.
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("cloth") || item.name.StartsWith("boots"))
                        {
                            #region 解决新加了配件slim4D没有效果问题
                            // The renderer is looked for on the child itself and then only on its
                            // first grandchild, since the inner loop breaks after one look.
                            SkinnedMeshRenderer skinnedMeshRenderer = item.GetComponent<SkinnedMeshRenderer>();
                            if (skinnedMeshRenderer == null)
                            {
                                foreach (Transform item_sk in item)
                                {
                                    skinnedMeshRenderer = item_sk.GetComponent<SkinnedMeshRenderer>();
                                    break;
                                }
                            }
                            if (skinnedMeshRenderer != null)
                            {
                                //获取顶点对象 
                                Mesh mesh = skinnedMeshRenderer.sharedMesh;

                                //输出所有的曲线属性的名称
                                var blendShapeNames = Enumerable.Range(0, mesh.blendShapeCount).Select(x => mesh.GetBlendShapeName(x)).ToList();
                                // A garment shape named, for example, waist.plus reads the
                                // database entry waist and copies the body's weight at that
                                // entry's postiveIndex; .less shapes use negativeIndex. Each base
                                // name must be a database key, because the dictionary indexer
                                // throws otherwise.
                                for (int j = 0; j < blendShapeNames.Count; j++)
                                {
                                    if (blendShapeNames[j].EndsWith(".plus"))
                                    {
                                        skinnedMeshRenderer.SetBlendShapeWeight(
                                            mesh.GetBlendShapeIndex(blendShapeNames[j]),
                                            SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(
                                                SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[blendShapeNames[j].Remove(blendShapeNames[j].Length - ".plus".Length)].postiveIndex)
                                        );
                                    }
                                    if (blendShapeNames[j].EndsWith(".less"))
                                    {
                                        skinnedMeshRenderer.SetBlendShapeWeight(
                                            mesh.GetBlendShapeIndex(blendShapeNames[j]),
                                            SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(
                                                SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[blendShapeNames[j].Remove(blendShapeNames[j].Length - ".less".Length)].negativeIndex)
                                        );
                                    }
                                }
                            }
                            else
                            {
                                //防止配件异常，Mesh没有导成
                                item.gameObject.SetActive(false);
                            }
                            #endregion
                        }
                    }
                }
            }

            // ShowOrHide then decides which same-category items remain, and it may restart the
            // figure refresh.
            ShowOrHide(c_id_c_g_id, c_belongto, c_4_belongto);
            // Waits one frame before tempc_id_g_id is recorded at the end.
            yield return null;
        }
        else if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
        {
            // An accessory that is already downloaded only needs ShowOrHide.
            ShowOrHide(c_id_c_g_id, c_belongto, c_4_belongto);
            yield return null;
        }
        else
        {
            //把衣服重新披一遍
            if (c_belongto == 8)
            {
                // A body item that is already downloaded skips instantiation but runs the same
                // bag, foot and blend-shape steps as a fresh download.
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith("cloth") || item.name.StartsWith("boots"))
                    {
                        if (item.name == "cloth")
                        {
                            item.gameObject.SetActive(true);
                        }
                        else
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
            }
            else
            {
                //如果倒数第二个子物体是包包，配戴鞋子、眼镜、帽子时不再隐藏包包
                bool isDisplayState = false;
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.GetSiblingIndex() == SingleMode<User>.Instance.human.transform.childCount - 2 && item.name.StartsWith("bag"))
                    {
                        isDisplayState = true;
                    }
                }
                //手机已经放在倒数第二个子物体了
                if (isDisplayState && (c_belongto == 5 || c_belongto == 6 || c_belongto == 7 || c_belongto == 9 || c_belongto == 10))
                {

                }
                else
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("bag") || (item.name.Equals("cloth") && item.gameObject.activeSelf))
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }

                //解决人物有大脚PL
                if (c_belongto == 5)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0f);
                }
                if (c_belongto == 6)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 50f);
                }
                if (c_belongto == 7)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 100f);
                }

                //拖鞋（跟正常鞋框架一致）
                if (c_belongto == 12)
                {
                    SingleMode<CharacterCustomization>.Instance.ChangeBlendShapeValue("foot", 0f);
                }

                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith("cloth") || item.name.StartsWith("boots"))
                    {
                        #region 解决新加了配件slim4D没有效果问题
                        SkinnedMeshRenderer skinnedMeshRenderer = item.GetComponent<SkinnedMeshRenderer>();
                        if (skinnedMeshRenderer == null)
                        {
                            foreach (Transform item_sk in item)
                            {
                                skinnedMeshRenderer = item_sk.GetComponent<SkinnedMeshRenderer>();
                                break;
                            }
                        }
                        if (skinnedMeshRenderer != null)
                        {
                            //获取顶点对象 
                            Mesh mesh = skinnedMeshRenderer.sharedMesh;

                            //输出所有的曲线属性的名称
                            var blendShapeNames = Enumerable.Range(0, mesh.blendShapeCount).Select(x => mesh.GetBlendShapeName(x)).ToList();
                            for (int j = 0; j < blendShapeNames.Count; j++)
                            {
                                if (blendShapeNames[j].EndsWith(".plus"))
                                {
                                    skinnedMeshRenderer.SetBlendShapeWeight(
                                        mesh.GetBlendShapeIndex(blendShapeNames[j]),
                                        SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(
                                            SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[blendShapeNames[j].Remove(blendShapeNames[j].Length - ".plus".Length)].postiveIndex)
                                    );
                                }
                                if (blendShapeNames[j].EndsWith(".less"))
                                {
                                    skinnedMeshRenderer.SetBlendShapeWeight(
                                        mesh.GetBlendShapeIndex(blendShapeNames[j]),
                                        SingleMode<CharacterCustomization>.Instance.skm.GetBlendShapeWeight(
                                            SingleMode<CharacterCustomization>.Instance.blendShapeDatabase[blendShapeNames[j].Remove(blendShapeNames[j].Length - ".less".Length)].negativeIndex)
                                    );
                                }
                            }
                        }
                        else
                        {
                            //防止配件异常，Mesh没有导成
                            item.gameObject.SetActive(false);
                        }
                        #endregion
                    }
                }
            }

            ShowOrHide(c_id_c_g_id, c_belongto, c_4_belongto);
            yield return null;
        }

        // Recorded only on paths that did not stop early on a failed download.
        tempc_id_g_id = c_id_c_g_id.ToString();
    }
    #endregion

    #region 展示或隐藏商品
    /// <summary>
    /// Settles what stays visible for an item whose id is still in commodityXianIDs and removes a
    /// duplicate instance. It then trims commodityXianIDs to its last entry and, for body items,
    /// restarts the whole figure refresh.
    /// </summary>
    public void ShowOrHide(long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        #region 做限制，当前有搭配才会显示
        // Ids trimmed away by an earlier call skip all matching and reach only the trim and
        // refresh below.
        if (SingleMode<User>.Instance.commodityXianIDs.Contains(c_id_c_g_id))
        {
            //防止也防止下装长短衣物
            string temp = string.Empty;
            //切换商品服装的时候进行匹配
            switch (c_belongto)
            {
                case 1:
                    temp = "clothuppers";
                    break;
                case 2:
                    temp = "clothbottoms";
                    break;
                case 3:
                    temp = "clothsuit";
                    break;
                case 4:
                    temp = "clothunderwear";
                    break;
                case 5:
                    temp = "shoeslow";
                    break;
                case 6:
                    temp = "shoesmiddle";
                    break;
                case 7:
                    temp = "shoeshigh";
                    break;
                case 8:
                    temp = "bag";
                    break;
                case 9:
                    temp = "sunglasses";
                    break;
                case 10:
                    temp = "hat";
                    break;
                case 11:
                    temp = "goods";
                    break;
                case 12:
                    temp = "boots";
                    break;
            }

            //选择特殊商品的时候，或者完全搭配上，再或者就是其他的条件的时候需要再进一步的修改，有以下几种情况：1.当查看配件的时候，不匹配任何东西。2.当切换的物品为包包的时候，身穿非裸装，首先去除所有下装，然后只保留手机包包。3.当切换物品为手机，身上穿着包包，则先去除所有装饰品，再切换
            if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
            {
                //其他配件
                if (c_belongto <= 7)
                {
                    // Prefixes of categories 1 to 7 are at least five characters long and are cut
                    // to cloth or shoes. Higher categories include bag and hat, which are shorter
                    // than five, so they are used whole; Substring(0, 5) would throw on them.
                    final = temp.Substring(0, 5);
                }
                else
                {
                    final = temp;
                }

                //防止配件都显示，这样披戴新配件会有问题
                foreach (Transform item in SingleMode<User>.Instance.other.transform)
                {
                    // Hides stand items that share the prefix. The next loop shows the requested
                    // one and destroys the others.
                    if (item.name.StartsWith(final))
                    {
                        item.gameObject.SetActive(false);
                    }
                }

                //判断是否有被销毁的对象
                foreach (Transform item in SingleMode<User>.Instance.other.transform)
                {
                    if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                    {
                        item.gameObject.SetActive(true);
                    }
                    else if (item.name.StartsWith(final) && item.name != temp + c_id_c_g_id + "(Clone)")
                    {
                        Destroy(item.gameObject);
                    }
                }

                // Closes both loading indicators once the stand shows the item.
                SingleMode<ShowEveryMessage>.Instance.HideToolTipLoadingAndLoadingOther();

                other.SetActive(true);
                rolewoman.SetActive(false);

                //防止卡顿
                int count = 0;
                // Counts instances with the exact requested name. Two appear when an id that had
                // been trimmed from commodityXianIDs is downloaded again. DestroyImmediate removes
                // the first one found, which is the older sibling, and the loop breaks because the
                // child list has just changed.
                foreach (Transform item in SingleMode<User>.Instance.other.transform)
                {
                    if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                    {
                        count = count + 1;
                    }
                }
                if (count > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.other.transform)
                    {
                        if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                        {
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }

                //释放
                SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
            }
            else if (c_belongto == 8)
            {
                //使用手机，当前为裸装，展示手机
                SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
                // For a bag, the body goes back to the full skin texture, either the dress or the
                // plain variant according to isHaveFace.
                Material[] mat = mesh.materials;

                if (isHaveFace)
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
                else
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }

                //把needDestroy都给禁用掉~
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    // Only bag instances are hidden and replaced here; garments were already
                    // handled in DownloadCloth.
                    if (item.name.StartsWith(temp))
                    {
                        item.gameObject.SetActive(false);
                    }
                }

                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                    {
                        item.gameObject.SetActive(true);
                    }
                    else if (item.name.StartsWith(temp) && item.name != temp + c_id_c_g_id + "(Clone)")
                    {
                        Destroy(item.gameObject);
                    }
                }

                // Body items switch the view back from the stand to rolewoman.
                rolewoman.SetActive(true);
                other.SetActive(false);

                //防止卡顿
                int count = 0;
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                    {
                        count = count + 1;
                    }
                }
                if (count > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                        {
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }

                //释放
                SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
            }
            else
            {
                //如果为上衣和内衣则先把内衣去除
                if (c_belongto <= 4)
                {
                    // Categories up to 4 are garments and 12 is boots. The remaining categories
                    // (shoes, sunglasses, hat, goods) go to MatchOther.
                    MatchCloth(temp, c_id_c_g_id, c_belongto, c_4_belongto);
                }
                else if (c_belongto == 12)
                {//是拖鞋
                    MatchBoots(temp, c_id_c_g_id, c_belongto);
                }
                else
                {
                    MatchOther(temp, c_id_c_g_id, c_belongto);
                }

                rolewoman.SetActive(true);
                other.SetActive(false);

                //防止卡顿
                int count = 0;
                foreach (Transform item in SingleMode<User>.Instance.human.transform)
                {
                    if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                    {
                        count = count + 1;
                    }
                }
                if (count > 1)
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith(temp + c_id_c_g_id + "(Clone)"))
                        {
                            DestroyImmediate(item.gameObject);
                            break;
                        }
                    }
                }
            }
        }
        #endregion

        // Keeps only the last entry, so [A, B, C] becomes [C]. Items A and B are downloaded again
        // when next tried, which is how the duplicate instances removed above arise.
        SingleMode<User>.Instance.commodityXianIDs.RemoveRange(0, SingleMode<User>.Instance.commodityXianIDs.Count - 1);

        //解决下载商品后，将模特图和身体材质解锁
        if (c_belongto == (int)SavaLoadKeys.Cbelongto.C_Other)
        {
            //进行不了操作
        }
        else
        {
            // Both membership states restart the figure refresh with the indicator shown. Hair,
            // sliders and textures are reloaded, but ThreeImage no longer rebuilds its list once
            // isFistThree is false.
            if (isVip == false)
            {
                StartCoroutine(GetUserInformations(true));
            }
            else
            {
                StartCoroutine(GetUserInformations(true));
            }
        }
    }
    #endregion

    #region 匹配人台
    /// <summary>
    /// Fits a garment (categories 1 to 4) onto the body. All garments and boots are hidden and the
    /// requested instance is shown. MatchClothCommodity then decides for each older garment whether
    /// it is shown again or destroyed. Finally c_idTocc_id is updated and the body texture is set.
    /// </summary>
    private void MatchCloth(string str, long c_id_c_g_id, int c_belongto, int c_4_belongto)
    {
        // All four garment prefixes start with cloth, so final becomes "cloth".
        final = str.Substring(0, 5);

        //把needDestroy都给禁用掉~
        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            // Everything is hidden first, so any child not shown again below stays hidden.
            if (item.name.StartsWith(final) || item.name.StartsWith("boots"))
            {
                item.gameObject.SetActive(false);
            }
        }

        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            //防止能商品服装不同时使用，要有一件一定需要销毁
            if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)") || (c_belongto == 1 && item.name.StartsWith("boots")))
            {
                // A new upper keeps boots visible. For other garments, boots go through
                // MatchClothCommodity.
                item.gameObject.SetActive(true);
            }
            else if ((item.name.StartsWith(final) && item.name != str + c_id_c_g_id + "(Clone)" && item.name != final) || item.name.StartsWith("boots"))
            {
                // The child named exactly "cloth" is neither shown here nor passed on.
                MatchClothCommodity(item, c_belongto, str, c_id_c_g_id);
            }
        }

        // MatchClothCommodity removed the current id before its checks, so it is added back here
        // with its category.
        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }
        // Destroyed ids were collected in longC_ids rather than removed inside
        // MatchClothCommodity, because removing from c_idTocc_id while it is being enumerated
        // throws. They are removed now that enumeration is over.
        foreach (var item in SingleMode<User>.Instance.longC_ids)
        {
            SingleMode<User>.Instance.c_idTocc_id.Remove(item);
        }

        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                //戴了帽子之后把卡装藏起来了
                if (str == "hat")
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("hair"))
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 11:
                break;
            case 12:
                break;
        }

        // Cleared so that the next match starts with an empty list.
        if (SingleMode<User>.Instance.longC_ids.Count >= 1)
        {
            //没必要创建垃圾
            SingleMode<User>.Instance.longC_ids.RemoveRange(0, SingleMode<User>.Instance.longC_ids.Count);
        }

        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;

        // Underwear chooses the texture by coverage code: 1 Up, 2 Down, 3 UpDown, 4 full, each
        // with a dress variant when isHaveFace is true. Any other code leaves the texture
        // unchanged.
        if (c_belongto == 4)
        {
            switch (c_4_belongto)
            {
                case 1:
                    if (isHaveFace)
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUp");
                    }
                    else
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymallUp");
                    }
                    break;
                case 2:
                    if (isHaveFace)
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressDown");
                    }
                    else
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymallDown");
                    }
                    break;
                case 3:
                    if (isHaveFace)
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUpDown");
                    }
                    else
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymallUpDown");
                    }
                    break;
                case 4:
                    if (isHaveFace)
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                    }
                    else
                    {
                        mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Garments other than underwear restore the full skin texture.
            if (isHaveFace)
            {
                mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
            }
            else
            {
                mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
            }
        }
    }

    /// <summary>
    /// Called once for each older garment, and for boots when the new item is not an upper. Using
    /// c_idTocc_id, it decides how that child fits the new category c_belongto, destroying items
    /// that conflict and recording their ids in longC_ids.
    /// </summary>
    private void MatchClothCommodity(Transform oldItem, int c_belongto, string str, long c_id_c_g_id)
    {
        // The new item's own id is removed, so it is never treated as an older item.
        SingleMode<User>.Instance.c_idTocc_id.Remove(c_id_c_g_id);

        if (c_belongto == 1)
        {
            bool isSuteState = false;
            long ckey = -1;
            string cValue = string.Empty;
            // With two or more worn entries, isSuteState records whether any entry is boots
            // ("12"), and ckey and cValue hold the entry enumerated last.
            if (SingleMode<User>.Instance.c_idTocc_id.Count >= 2)
            {
                foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
                {
                    if (item.Value == "12")
                    {
                        isSuteState = true;
                    }
                    ckey = item.Key;
                }
                cValue = SingleMode<User>.Instance.c_idTocc_id[ckey];
            }

            foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
            {
                // A new upper replaces older uppers, suits and underwear.
                if (item.Value == "1")
                {
                    string temp_1 = "clothuppers";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "2")
                {
                    // Older bottoms are shown again. When boots are also worn, a bottom returns
                    // only if a bottom was the entry enumerated last: {A:"12", B:"2"} shows bottom
                    // B again, while {B:"2", A:"12"} leaves it hidden.
                    if (isSuteState)
                    {
                        if (item.Value == cValue)
                        {
                            string temp_1 = "clothbottoms";
                            if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                            {
                                oldItem.gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        string temp_1 = "clothbottoms";
                        if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                        {
                            oldItem.gameObject.SetActive(true);
                        }
                    }
                }
                else if (item.Value == "3")
                {
                    string temp_1 = "clothsuit";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "4")
                {
                    string temp_1 = "clothunderwear";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "12")
                {
                    if (isSuteState)
                    {
                        if (item.Value == cValue)
                        {
                            string temp_1 = "boots";
                            if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                            {
                                oldItem.gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 2)
        {
            // A new bottom shows uppers again and replaces bottoms, suits, underwear and boots.
            foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (item.Value == "1")
                {
                    string temp_1 = "clothuppers";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        oldItem.gameObject.SetActive(true);
                    }
                }
                else if (item.Value == "2")
                {
                    string temp_1 = "clothbottoms";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "3")
                {
                    string temp_1 = "clothsuit";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "4")
                {
                    string temp_1 = "clothunderwear";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
                else if (item.Value == "12")
                {
                    string temp_1 = "boots";
                    if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                    {
                        Destroy(oldItem.gameObject);
                        SingleMode<User>.Instance.longC_ids.Add(item.Key);
                    }
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 3)
        {
            // A suit removes every child whose name ends with a worn id plus (Clone), whatever its
            // category.
            foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (oldItem.name.EndsWith(item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else if (c_belongto == 4)
        {
            // Underwear removes items by the same ending-match rule as a suit.
            foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
            {
                if (oldItem.name.EndsWith(item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
    }

    /// <summary>
    /// Fits shoes, sunglasses, hats and goods (categories 5 to 11). It sets the body texture unless
    /// underwear is worn, then keeps only the requested instance of the item's prefix. Shoes also
    /// remove boots. Unlike MatchCloth and MatchBoots, this method leaves c_idTocc_id and longC_ids
    /// unchanged.
    /// </summary>
    private void MatchOther(string str, long c_id_c_g_id, int c_belongto)
    {
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;

        bool isHaveClothUnderWear = false;
        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            if (item.name.StartsWith("clothunderwear"))
            {
                isHaveClothUnderWear = true;
                break;
            }
        }

        // All shoe heights share the shoes prefix, so a new pair replaces any other height and any
        // boots.
        if (c_belongto == 5 || c_belongto == 6 || c_belongto == 7)
        {
            if (isHaveFace)
            {
                if (isHaveClothUnderWear)
                {

                }
                else
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
            }
            else
            {
                if (isHaveClothUnderWear)
                {

                }
                else
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }
            }

            //把needDestroy都给禁用掉~
            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                // str.Substring(0, 5) gives "shoes" for all three shoe prefixes.
                if (item.name.StartsWith(str.Substring(0, 5)) || item.name.StartsWith("boots"))
                {
                    item.gameObject.SetActive(false);
                }
            }

            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                {
                    item.gameObject.SetActive(true);
                }
                else if ((item.name.StartsWith(str.Substring(0, 5)) && item.name != str + c_id_c_g_id + "(Clone)") || item.name.StartsWith("boots"))
                {
                    Destroy(item.gameObject);
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }
        else
        {
            if (isHaveFace)
            {
                if (isHaveClothUnderWear)
                {

                }
                else
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                }
            }
            else
            {
                if (isHaveClothUnderWear)
                {

                }
                else
                {
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
                }


            }
            //把needDestroy都给禁用掉~
            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                // Other categories are matched on their whole prefix.
                if (item.name.StartsWith(str))
                {
                    item.gameObject.SetActive(false);
                }
            }

            foreach (Transform item in SingleMode<User>.Instance.human.transform)
            {
                if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
                {
                    item.gameObject.SetActive(true);
                }
                else if (item.name.StartsWith(str) && item.name != str + c_id_c_g_id && item.name != str)
                {
                    // Destroys same-prefix instances other than the requested one. Children named
                    // exactly the prefix, or the prefix plus id without (Clone), are left alone.
                    Destroy(item.gameObject);
                }
            }

            //退出的时候没有还原，需要在匹配完了之后再释放一次
            SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
        }

        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                //戴了帽子之后把卡装藏起来了
                if (str == "hat")
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("hair"))
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Fits boots (category 12). It sets the body texture and hides boots, shoes and every garment
    /// except uppers. It shows the requested pair, passes older boots to MatchBootsCommodity, and
    /// then updates c_idTocc_id and longC_ids the way MatchCloth does.
    /// </summary>
    private void MatchBoots(string str, long c_id_c_g_id, int c_belongto)
    {
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;

        if (isHaveFace)
        {
            mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
        }
        else
        {
            mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymall");
        }

        final = str.Substring(0, 5);

        //把needDestroy都给禁用掉~
        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            // Uppers are not hidden. Bottoms, suits, underwear, shoes and older boots are.
            if (item.name.StartsWith(final) || ((item.name.StartsWith("cloth") && !item.name.StartsWith("clothuppers"))) || item.name.StartsWith("shoes"))
            {
                item.gameObject.SetActive(false);
            }
        }

        foreach (Transform item in SingleMode<User>.Instance.human.transform)
        {
            //防止能商品服装不同时使用，要有一件一定需要销毁
            if (item.name.StartsWith(str + c_id_c_g_id + "(Clone)"))
            {
                item.gameObject.SetActive(true);
            }
            else if ((item.name.StartsWith(final) && item.name != str + c_id_c_g_id + "(Clone)" && item.name != final))
            {
                // final is "boots", so only older boots instances reach MatchBootsCommodity.
                MatchBootsCommodity(item, c_belongto, str, c_id_c_g_id);
            }
        }

        if (!SingleMode<User>.Instance.c_idTocc_id.ContainsKey(c_id_c_g_id))
        {
            SingleMode<User>.Instance.c_idTocc_id.Add(c_id_c_g_id, c_belongto.ToString());
        }
        foreach (var item in SingleMode<User>.Instance.longC_ids)
        {
            SingleMode<User>.Instance.c_idTocc_id.Remove(item);
        }

        switch (c_belongto)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                break;
            case 9:
                break;
            case 10:
                //戴了帽子之后把卡装藏起来了
                if (str == "hat")
                {
                    foreach (Transform item in SingleMode<User>.Instance.human.transform)
                    {
                        if (item.name.StartsWith("hair"))
                        {
                            item.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 11:
                break;
            case 12:

                break;
        }

        if (SingleMode<User>.Instance.longC_ids.Count >= 1)
        {
            //没必要创建垃圾
            SingleMode<User>.Instance.longC_ids.RemoveRange(0, SingleMode<User>.Instance.longC_ids.Count);
        }
    }

    /// <summary>
    /// Applies the boots rules to one older child. Uppers are shown again. Bottoms, suits,
    /// underwear and other boots whose name matches a worn id are destroyed and recorded in
    /// longC_ids, which MatchBoots clears from c_idTocc_id afterwards.
    /// </summary>
    private void MatchBootsCommodity(Transform oldItem, int c_belongto, string str, long c_id_c_g_id)
    {
        SingleMode<User>.Instance.c_idTocc_id.Remove(c_id_c_g_id);

        foreach (KeyValuePair<long, string> item in SingleMode<User>.Instance.c_idTocc_id)
        {
            if (item.Value == "1")
            {
                string temp_1 = "clothuppers";
                if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                {
                    oldItem.gameObject.SetActive(true);
                }
            }
            else if (item.Value == "2")
            {
                string temp_1 = "clothbottoms";
                if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "3")
            {
                string temp_1 = "clothsuit";
                if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "4")
            {
                string temp_1 = "clothunderwear";
                if (oldItem.name.StartsWith(temp_1 + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
            else if (item.Value == "12")
            {
                if (oldItem.name.StartsWith(str + item.Key + "(Clone)"))
                {
                    Destroy(oldItem.gameObject);
                    SingleMode<User>.Instance.longC_ids.Add(item.Key);
                }
            }
        }

        //退出的时候没有还原，需要在匹配完了之后再释放一次
        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
    }
    #endregion

    #region 人物模特图
    /// <summary>
    /// Applies a model picture to material slot 0. It reads the stored local file when PathForFile
    /// finds one and downloads the given URL otherwise.
    /// </summary>
    private IEnumerator DownLoad_User_Havemodelpictures(string str)
    {
        #region 如果存在就不下载了
        // The file and folder names are fixed, so the lookup always resolves to one path per
        // device.
        string path = PathForFile("520.png", "yashe");
        if (System.IO.File.Exists(path))
        {
            WWW www = new WWW("file://" + path);
            yield return www;
            SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
            Material[] mat = mesh.materials;
            // Slot 0 takes the picture; slot 1, the skin, is set by the body-texture code
            // elsewhere.
            mat[0].mainTexture = www.texture;
        }
        else
        {
            WWW loadTexture = new WWW(str);
            yield return loadTexture;
            SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
            Material[] mat = mesh.materials;
            mat[0].mainTexture = loadTexture.texture;
        }
        #endregion
    }

    /// <summary>
    /// Assigns a texture that is already in memory straight to slot 0.
    /// </summary>
    private void Meihua(Texture2D texture2D)
    {
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;
        mat[0].mainTexture = texture2D;
    }

    /// <summary>
    /// Always downloads; LoadModelData uses it for the default picture.
    /// </summary>
    private IEnumerator DownLoad_User_NoHavemodelpictures(string str)
    {
        WWW loadTexture = new WWW(str);
        yield return loadTexture;
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;
        mat[0].mainTexture = loadTexture.texture;
    }
    #endregion

    #region 兼容所有硬件拉取图片
    /// <summary>
    /// Returns filename inside a folder named dic beside the app's data folder, creating the folder
    /// if it is missing. Each platform starts from a different root.
    /// </summary>
    public string PathForFile(string filename, string dic)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            string path = Application.persistentDataPath;
            // Drops the last path segment, so /a/b/files becomes /a/b and the result is
            // /a/b/<dic>/<filename>.
            path = path.Substring(0, path.LastIndexOf('/'));
            //用于缓存到安卓本地路径
            path = System.IO.Path.Combine(path, dic);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return System.IO.Path.Combine(path, filename);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Removes five characters and then the last segment, and adds Documents. For example,
            // /p/app/Documents becomes /p/app/Docu, then /p/app, then
            // /p/app/Documents/<dic>/<filename>.
            string path = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            path = System.IO.Path.Combine(path, "Documents");
            path = System.IO.Path.Combine(path, dic);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return System.IO.Path.Combine(path, filename);
        }
        else
        {
            // Other platforms use the parent of Application.dataPath, so /proj/Assets gives
            // /proj/<dic>/<filename>.
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            path = System.IO.Path.Combine(path, dic);
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }
            return System.IO.Path.Combine(path, filename);
        }
    }
    #endregion

    #region 请求体对象
    //大数据
    [System.Serializable]
    public class Dressinginformation
    {
        /// <summary>
        /// JsonUtility fills these fields by exact key name, so they must match the server's keys.
        /// The eight float fields set the body sliders in LoadModelData.
        /// </summary>
        public long id;
        public string iosmodelpictures;
        /// <summary>
        /// Compared with the default picture URL to decide isHaveFace.
        /// </summary>
        public string modelpictures;
        /// <summary>
        /// Hair id; it also names the hair bundle and the asset inside it.
        /// </summary>
        public long hid;
        public float height;
        public float weight;
        public float shoulderwidth;
        public float cup;
        public float thewaist;
        public float hipline;
        public float thigh;
        public float leglength;
        public string uid;
    }

    //比穿服装
    [System.Serializable]
    public class Commoditymodel
    {
        public long id;
        public int cid;
        public int gid;
        /// <summary>
        /// Bundle URL that DownloadCloth downloads.
        /// </summary>
        public string azmodel;
        public string iosmodel;
        public string iosmodel2;
        /// <summary>
        /// Category code, checked against the prefix table and against C_Other.
        /// </summary>
        public int belongto;
        /// <summary>
        /// Becomes c_4_belongto for underwear, choosing the coverage texture.
        /// </summary>
        public int state;
    }

    //判断是否会员
    [System.Serializable]
    public class Xywfu_aremembers
    {
        /// <summary>
        /// Copied into the static isVip flag.
        /// </summary>
        public bool vip;
    }

    //已穿衣服（单品）
    [System.Serializable]
    public class Cloths
    {
        /// <summary>
        /// Wrapper that lets JsonUtility read the list endpoint's top-level array.
        /// </summary>
        public Clo[] clos;
    }

    /// <summary>
    /// One default garment. gid names its list entry and keys the model lookup, and pic is its
    /// thumbnail URL.
    /// </summary>
    [System.Serializable]
    public class Clo
    {
        public string id;
        public int gid;
        public string uid;
        public string title;
        public string pic;
    }
    #endregion
}
