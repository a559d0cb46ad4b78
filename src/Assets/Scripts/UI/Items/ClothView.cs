/*
 * Takes pointer clicks and holds scene object references, but its Start, Update and click handler
 * are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClothView : MonoBehaviour, IPointerClickHandler
{
    public GameObject hair, canvas, clothes, figure, mod, background;

    void Start()
    {

    }

    void Update()
    {

    }
    public void OnPointerClick(PointerEventData eventData)
    {

    }
}
