/*
 * On click, sends a GET request built from the user's selfID and h_id. It reads a JSON result
 * flag, hides the save button whether or not the save worked, and shows a hair-save success or
 * failure tooltip.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

//保存把换的模型数据
public class SaveMyModel : MonoBehaviour
{
    public Button buttonSave;

    void Start()
    {
        buttonSave.onClick.AddListener(OnClickBtnSave);
    }


    public void OnClickBtnSave()
    {
        // No network check is made before the request; a failed request ends in the failure
        // branch.
        StartCoroutine(UpdateHairInformation());
    }

    IEnumerator UpdateHairInformation()
    {

        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/dressinginformation/save/" + SingleMode<User>.Instance.selfID + "/" + SingleMode<User>.Instance.h_id);

        yield return uwr.SendWebRequest();

        string jsonData = uwr.downloadHandler.text;
        // A request error yields null, so the failure message is shown.
        UpdateHairInformationResult updateInformationResult = string.IsNullOrEmpty(uwr.error) ? JsonUtility.FromJson<UpdateHairInformationResult>(jsonData) : null;

        if (updateInformationResult != null && updateInformationResult.result)
        {
            buttonSave.gameObject.SetActive(false);

            SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("发型保存成功");
        }
        else
        {
            //关闭自己，可以实现自己只存储一次。这样也就失效（解决保存按钮点被按的显示问题）
            buttonSave.gameObject.SetActive(false);

            SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("发型保存失败");
        }
    }

    //----------------------------
    class UpdateHairInformationResult
    {
        /// <summary>
        /// The only field read from the JSON reply.
        /// </summary>
        public bool result;
    }
}
