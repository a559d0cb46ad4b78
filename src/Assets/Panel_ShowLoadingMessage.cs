/*
 * Turns the loading background image around the back axis at 100 degrees per second, every frame.
 */
using UnityEngine;
using UnityEngine.UI;
//显示衣服已亮化
public class Panel_ShowLoadingMessage : MonoBehaviour
{
    //为做相应更换
    public Image imageBg;


    void Update()
    {
        imageBg.transform.Rotate(Vector3.back * 100f * Time.deltaTime);
    }
}
