/*
 * Handles one hair-style button in the hair list. A VIP user's click downloads the style's asset
 * bundle, instantiates its hair prefab under the shared human model and makes it the only visible
 * hair. Shared state lives on singletons: User holds the human object, the loaded hair IDs, the
 * selected h_id and a busy flag, and GetUserFace holds the current bundle, prefab and instance.
 * OnClickBtnHair sets the busy flag, DownloadHair loads or reuses the hair, and ShowOrHide
 * switches visibility and clears the flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Hair : MonoBehaviour
{

    public Button btn_Hair;
    public long h_id;//头发ID
    public string h_hairstylename;
    public string h_hairstylepicture;
    /// <summary>
    /// Address of the asset bundle handed to DownloadHair; the bundle must contain a GameObject
    /// named "hair" followed by h_id.
    /// </summary>
    public string h_hairstyleaddress;
    public string h_type;

    private void Start()
    {
        btn_Hair.onClick.AddListener(OnClickBtnHair);
    }

    /// <summary>
    /// 点击头发
    /// </summary>
    private void OnClickBtnHair()
    {
        // Only VIP users reach the download; the busy flag allows one hair load at a time and is
        // cleared by ShowOrHide or by the failure branch of DownloadHair.
        if (GetUserFace.isVip)
        {
            if (SingleMode<User>.Instance.isDownLoadingHair)
            {
                return;
            }
            if (!SingleMode<User>.Instance.isDownLoadingHair)
            {
                SingleMode<User>.Instance.isDownLoadingHair = true;
                StartCoroutine(DownloadHair(h_hairstyleaddress, h_id.ToString()));
            }
        }
        else
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("请充值会员使用试发功能！");
        }

    }

    IEnumerator DownloadHair(string hairUrl, string id)
    {
        //显示出人物
        SingleMode<User>.Instance.human.SetActive(true);

        // Unload(false) releases the previous bundle but keeps objects already instantiated from
        // it, so hair already on the model stays.
        if (SingleMode<GetUserFace>.Instance.abHair != null)
        {
            SingleMode<GetUserFace>.Instance.abHair.Unload(false);
        }
        // An ID already in hairIDs was loaded before, so only visibility changes; the yield defers
        // ShowOrHide by one frame.
        if (SingleMode<User>.Instance.hairIDs.Contains(long.Parse(id)))
        {
            yield return null;
            ShowOrHide(id);
            yield break;
        }
        else
        {
            SingleMode<User>.Instance.hairIDs.Add(long.Parse(id));
            UnityWebRequest uwr = UnityWebRequest.GetAssetBundle(hairUrl);
            yield return uwr.SendWebRequest();
            // The ID is recorded before the request so that any exception while reading the
            // bundle, loading the prefab or instantiating it can roll it back in the catch branch.
            try
            {
                SingleMode<GetUserFace>.Instance.abHair = (uwr.downloadHandler as DownloadHandlerAssetBundle).assetBundle;
                uwr.Dispose();
                SingleMode<GetUserFace>.Instance.hairPrefab = SingleMode<GetUserFace>.Instance.abHair.LoadAsset<GameObject>("hair" + id);
                SingleMode<GetUserFace>.Instance.hairGO = Instantiate(SingleMode<GetUserFace>.Instance.hairPrefab);
                // The fresh instance has no parent, so its world values equal the prefab's;
                // reapplying them as local values after SetParent makes them offsets from the
                // human.
                Vector3 posHair = SingleMode<GetUserFace>.Instance.hairGO.transform.position;
                Vector3 localScale = SingleMode<GetUserFace>.Instance.hairGO.transform.localScale;
                Quaternion quaternion = SingleMode<GetUserFace>.Instance.hairGO.transform.rotation;
                SingleMode<GetUserFace>.Instance.hairGO.transform.SetParent(SingleMode<User>.Instance.human.transform);
                SingleMode<GetUserFace>.Instance.hairGO.transform.localPosition = posHair;
                SingleMode<GetUserFace>.Instance.hairGO.transform.localScale = localScale;
                SingleMode<GetUserFace>.Instance.hairGO.transform.localRotation = quaternion;
                ShowOrHide(id);
                yield break;
            }
            catch (Exception)
            {
                // Forget the ID, show the default tooltip and clear the busy flag so another hair
                // can be tried.
                SingleMode<User>.Instance.hairIDs.Remove(long.Parse(id));
                SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
                SingleMode<User>.Instance.isDownLoadingHair = false;
                yield break;
            }
        }
    }

    /// <summary>
    /// Makes hair hairID the only active hair; for "12" it matches children whose names start with
    /// "hair12(Clone)", the name Unity gives an instance of prefab hair12.
    /// </summary>
    public void ShowOrHide(string hairID)
    {
        if (SingleMode<User>.Instance.hairIDs.Contains(long.Parse(hairID)))
        {
            bool isExist = false;
            foreach (Transform t in SingleMode<User>.Instance.human.transform)
            {
                if (t.name.StartsWith("hair" + hairID + "(Clone)"))
                {
                    isExist = true;
                    t.gameObject.SetActive(true);
                }
            }
            // The ID is recorded but no instance exists, so one is built from the current bundle
            // with the same local-transform handling as in DownloadHair.
            if (!isExist)
            {
                SingleMode<GetUserFace>.Instance.hairPrefab = SingleMode<GetUserFace>.Instance.abHair.LoadAsset<GameObject>("hair" + hairID);
                SingleMode<GetUserFace>.Instance.hairGO = Instantiate(SingleMode<GetUserFace>.Instance.hairPrefab);
                Vector3 posHair = SingleMode<GetUserFace>.Instance.hairGO.transform.position;
                Vector3 localScale = SingleMode<GetUserFace>.Instance.hairGO.transform.localScale;
                Quaternion quaternion = SingleMode<GetUserFace>.Instance.hairGO.transform.rotation;
                SingleMode<GetUserFace>.Instance.hairGO.transform.SetParent(SingleMode<User>.Instance.human.transform);
                SingleMode<GetUserFace>.Instance.hairGO.transform.localPosition = posHair;
                SingleMode<GetUserFace>.Instance.hairGO.transform.localScale = localScale;
                SingleMode<GetUserFace>.Instance.hairGO.transform.localRotation = quaternion;
            }
        }
        //隐藏所有的hair和hat
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            // Hats are hidden together with hair, so choosing a hair also hides any hat.
            if (t.name.StartsWith("hair") || t.name.StartsWith("hat"))
            {
                t.gameObject.SetActive(false);
            }
        }
        //显示选中的hair，删除其他已加载的hair
        foreach (Transform t in SingleMode<User>.Instance.human.transform)
        {
            if (t.name.StartsWith("hair" + hairID + "(Clone)"))
            {
                // The chosen hair takes the local position of User's transform_Hair instead of its
                // prefab offset.
                t.transform.localPosition = SingleMode<User>.Instance.transform_Hair.localPosition;
                t.gameObject.SetActive(true);
            }
            else if (t.name.StartsWith("hair") && !t.name.StartsWith("hair" + hairID + "(Clone)") && !t.name.Equals("hair"))
            {
                // Recovers the ID from the name, e.g. "hair7(Clone)" becomes "7"; a child named
                // exactly "hair" is excluded, and long.Parse throws on any other name that does
                // not reduce to a number.
                string s = t.name.Replace("(Clone)", string.Empty);
                string hID = s.Replace("hair", string.Empty);
                if (SingleMode<User>.Instance.hairIDs.Contains(long.Parse(hID)))
                {
                    SingleMode<User>.Instance.hairIDs.Remove(long.Parse(hID));
                }
                // Other hair is destroyed rather than hidden and its ID leaves hairIDs, so
                // choosing it again downloads it again.
                DestroyObject(t.gameObject);
            }
        }
        SingleMode<User>.Instance.h_id = long.Parse(hairID);
        SingleMode<User>.Instance.isDownLoadingHair = false;
        SingleMode<Manager_Panel>.Instance.FreeMemoryImmediately();
    }

}
