/*
 * On a save click with the network reachable, a coroutine sends a GET request carrying the user's
 * selfID and url. It reads a JSON result flag and shows a success or failure tooltip. In both
 * cases it hides the save button and sets GetUserFace.isHaveFace. It then writes the face texture
 * as 520.png into a yashe folder when User.isKouHong is set, and deletes that file otherwise.
 * PathForFile builds the folder path per platform and creates the folder if needed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.IO;

//保存自己改的数据（脸）
public class SaveMyFace : MonoBehaviour
{
	public string path;
	//作为保存按钮
	public Button buttonSave;

	void Start()
	{
		buttonSave.onClick.AddListener(OnClickBtnSave);
	}

	public void OnClickBtnSave()
	{	
		//先判断有无网络
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            // With no network, only a tooltip appears; no request is sent.
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip();
        }
        else
        {   
			//携程
			StartCoroutine(UpdateInformation());
        }
	}

	//---***---------保存方式-------------***---
	public void SaveNativeFile(byte[] bytes, string path)
	{
		// FileMode.Create overwrites an existing file of the same name.
		FileStream fileStream = new FileStream(path, FileMode.Create);
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Flush();
		fileStream.Close();
	}

	public string PathForFile(string filename,string dic)
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			string path1 = Application.persistentDataPath;
			// Drops the last path segment of persistentDataPath, then appends the dic folder.
			path1 = path1.Substring(0, path1.LastIndexOf('/'));
			path1 = Path.Combine(path1, dic);
			if (!Directory.Exists(path1))
			{
				Directory.CreateDirectory(path1);
			}                                
			return Path.Combine(path1, filename);
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Removes the last 5 characters and then the last segment of persistentDataPath, and
			// goes into its Documents folder.
			string path1 = Application.persistentDataPath.Substring(0, Application.persistentDataPath.Length - 5);
			path1 = path1.Substring(0, path1.LastIndexOf('/'));
			path1 = Path.Combine(path1, "Documents");
			path1 = Path.Combine(path1, dic);
			if (!Directory.Exists(path1))
			{
				Directory.CreateDirectory(path1);
			}
			return Path.Combine(path1, filename);
		}
		else
		{
			// Other platforms use the parent of dataPath.
			string path = Application.dataPath;
			path = path.Substring(0, path.LastIndexOf('/'));
			path = Path.Combine(path, dic);
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			return Path.Combine(path, filename);
		}
	}

	IEnumerator UpdateInformation()
	{

        UnityWebRequest uwr = UnityWebRequest.Get("http://203.0.113.10:5002/u3d/dressinginformation/update/" + SingleMode<User>.Instance.selfID + "?url=" + SingleMode<User>.Instance.url);

        yield return uwr.SendWebRequest();
		//读取脸型保存结果
        string jsonData = uwr.downloadHandler.text;
        // A request error yields null, which the check below treats as failure.
        UpdateInformationResult updateInformationResult = string.IsNullOrEmpty(uwr.error) ? JsonUtility.FromJson<UpdateInformationResult>(jsonData) : null;

		//成功
		if (updateInformationResult != null && updateInformationResult.result)
		{
			SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("脸型保存成功");
			//关闭自己，可以实现自己只存储一次。这样也就失效（解决保存按钮点被按的显示问题）
			buttonSave.gameObject.SetActive(false);
		}
		else
		{
			SingleMode<ShowEveryMessage>.Instance.ShowModelToolTip("脸型保存失败");
			//关闭自己，可以实现自己只存储一次。这样也就失效（解决保存按钮点被按的显示问题）
			buttonSave.gameObject.SetActive(false);
		}
		
		//已经保存了脸型（解决界面在操作的时候，没有保存而退出，脸型丢失的问题变成自动保存的和以前一样了）
		SingleMode<GetUserFace>.Instance.isHaveFace = true;

		// This step runs whether or not the server save succeeded.
		if (User.isKouHong)
        {
			byte[] bytes = SingleMode<User>.Instance.texture2DFace.EncodeToPNG();//twoDMapBytes是图片
			path = PathForFile("520.png", "yashe");
			SaveNativeFile(bytes, path);
		}
		else
        {
			if (File.Exists(PathForFile("520.png", "yashe")))
			{
				File.Delete(PathForFile("520.png", "yashe"));
			}
		}
		
	}

	/// <summary>
	/// Mirrors a JSON body with a single boolean "result" field.
	/// </summary>
	public class UpdateInformationResult
    {
		public bool result;
    }

}
