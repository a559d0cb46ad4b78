/*
 * Each pointer click shows or hides the HairScrollView under Canvas/Panel_Dressing together with
 * the save-model object; hair and canvas are looked up again on every click, so their inspector
 * values are overwritten.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Networking;

public class HairView : MonoBehaviour, IPointerClickHandler
{
    public GameObject hair;
    public GameObject canvas;
    public GameObject background;
    public GameObject controlup;
    public GameObject savemodel;
    void Start()
    {

    }
    public void OnPointerClick(PointerEventData eventData)
    {
        canvas = GameObject.Find("Canvas/Panel_Dressing");
        hair = canvas.transform.Find("HairScrollView").gameObject;
        if (hair.activeSelf == false)
        {
            hair.SetActive(true);
            savemodel.SetActive(true);
        }
        else
        {
            hair.SetActive(false);
            savemodel.SetActive(false);
        }
    }

}
