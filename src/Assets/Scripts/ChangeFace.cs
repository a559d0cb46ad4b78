/*
 * Fetches a face texture from a fixed server by a relative path and puts it on the body model's
 * renderer. Material 0 gets the face, and material 1 gets a body texture chosen from GetUserFace's
 * c_belongto and c_4_belongto. On success it publishes the texture, the full URL and isHaveFace
 * through the User and GetUserFace singletons and shows the save button. An empty path or a failed
 * download shows a failure tooltip instead. Every outcome ends with the Android loading panel
 * hidden; WebCam's confirm step is what turns it on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class ChangeFace : SingleMode<ChangeFace>
{
    /// <summary>
    ///女性模型
    /// </summary>
    public GameObject rolewoman;
    /// <summary>
    /// 人体
    /// </summary>
    public GameObject humanbody;
    /// <summary>
    /// 保存图片
    /// </summary>
    public GameObject saveMyFace;
    /// <summary>
    /// 下载图片
    /// </summary>
    /// <param name="faceUrl">模型的下载链接</param>
    public void DownLoadTexturesFromHTTP(string faceUrl)
    {
        //头部路径为空
        if (faceUrl.Length <= 0)
        {
            // An empty path never starts the download. It shows the failure tooltip and hides the
            // loading panel at once.
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("三维重建失败,请重新拍照",false);       
            SingleMode<ShowEveryMessage>.Instance.loadFacePanel_Android.SetActive(false);
            return;
        }
        StartCoroutine(DownloadBase64(faceUrl));
    }
    IEnumerator DownloadBase64(string faceUrl)
    {
        // This is cleared before the request, so a failed download leaves texture2DFace null
        // rather than holding the previous face.
        SingleMode<User>.Instance.texture2DFace = null;
        // The request URL is the fixed host prefix followed by faceUrl. The same string is stored
        // in User.url on success.
        WWW loadTexture = new WWW("203.0.113.10/" + faceUrl + "");
        // The coroutine resumes only once the download has finished, successfully or not.
        yield return loadTexture;
        //下载失败
        if (!string.IsNullOrEmpty(loadTexture.error))
        {
            SingleMode<ShowEveryMessage>.Instance.ShowToolTip("三维重建失败,请重新拍照",false);
            SingleMode<ShowEveryMessage>.Instance.loadFacePanel_Android.SetActive(false);
            yield break;
        }

        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        // Renderer.materials returns this renderer's own material instances. Setting mainTexture
        // on the array elements therefore changes the model without reassigning the array. The
        // renderer must have at least two materials: face at 0 and body at 1.
        Material[] mat = mesh.materials;
        mat[0].mainTexture = loadTexture.texture;
        SingleMode<User>.Instance.texture2DFace = mat[0].mainTexture as Texture2D;
        // With c_belongto 4, c_4_belongto values 1 to 4 pick one of four body textures, and any
        // other value leaves material 1 unchanged. Every other c_belongto uses the plain body
        // texture.
        if (SingleMode<GetUserFace>.Instance.c_belongto == 4)
        {
            switch (SingleMode<GetUserFace>.Instance.c_4_belongto)
            {
                case 1:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUp");
                    break;
                case 2:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressDown");
                    break;
                case 3:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUpDown");
                    break;
                case 4:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                    break;
            }
        }
        else
        {
            mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
        }
        // The flag and URL are published only after both textures are applied.
        SingleMode<GetUserFace>.Instance.isHaveFace = true;
        SingleMode<User>.Instance.url = "203.0.113.10/" + faceUrl + "";
        if (!saveMyFace.activeSelf) { saveMyFace.SetActive(true); }  
        SingleMode<ShowEveryMessage>.Instance.loadFacePanel_Android.SetActive(false);
    }
    /// <summary>
    /// 设置人体模型的脸部贴图
    /// </summary>
    /// <param name="texture2D">脸部贴图</param>
    /// <param name="str">贴图的路径</param>
    private void Meihua(Texture2D texture2D,string str)
    {
        // This does the same material setup as the download path, but with a texture already in
        // memory. It neither sets User.texture2DFace nor hides the Android loading panel.
        SkinnedMeshRenderer mesh = humanbody.GetComponent<SkinnedMeshRenderer>();
        Material[] mat = mesh.materials;
        mat[0].mainTexture = texture2D;

        if (SingleMode<GetUserFace>.Instance.c_belongto == 4)
        {
            switch (SingleMode<GetUserFace>.Instance.c_4_belongto)
            {
                case 1:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUp");
                    break;
                case 2:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressDown");
                    break;
                case 3:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldressUpDown");
                    break;
                case 4:
                    mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
                    break;
            }
        }
        else
        {
            mat[1].mainTexture = Resources.Load<Texture>("Textures/bodymalldress");
        }
        SingleMode<GetUserFace>.Instance.isHaveFace = true;
        // The stored URL is built from str with the same host prefix as the download path.
        SingleMode<User>.Instance.url = "203.0.113.10/" + str + "";
        if (!saveMyFace.activeSelf) { saveMyFace.SetActive(true); }
    }

}
