/*
 * Spins the loading background image around the screen's back axis at 100 degrees per second,
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

//显示加载中（更换脸型时出现）
public class Panel_ShowLoadingFaceAndroid : MonoBehaviour
{
    //为做相应更换
    public Image imageBg;
    void Update()
    {
        //如下，imageBg有了转动的效果
        imageBg.transform.Rotate(Vector3.back * 100f * Time.deltaTime);
    }
}
