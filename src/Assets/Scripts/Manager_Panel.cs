/*
 * Names a panel, sets its canvas drawing order and shows or hides it; the other method unloads
 * unused assets, then forces a garbage collection.
 */
using UnityEngine;

//面板管理（提示面板的显示隐藏、释放内存）
public class Manager_Panel : SingleMode<Manager_Panel>
{
    //提示信息面板
    public GameObject Panel_ShowMessage;
    //身材、脸型、发型保存的提示面板
    public GameObject Panel_ShowTakePhotoMessage;

    /// <summary>
    /// 显示或隐藏面板，显示时置于对应的层级
    /// </summary>
    public void ShowOrHidePanel(GameObject panel, string panelName, int sortingOrder, bool isShow)
    {
        panel.name = panelName;
        // The panel must carry a Canvas, or this line throws.
        panel.GetComponent<Canvas>().sortingOrder = sortingOrder;
        panel.SetActive(isShow);
    }

    /// <summary>
    /// 销毁物体之后立即释放内存
    /// </summary>
    public void FreeMemoryImmediately()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
