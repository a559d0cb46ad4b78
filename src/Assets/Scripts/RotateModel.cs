/*
 * Rotates this object about its own up axis while a single finger drags. The drag counts only if
 * the press began on Panel_Dressing, which is found by raycasting the scene's Canvas UI at the
 * press point; lifting the finger ends it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class RotateModel : MonoBehaviour
{
	public float speed = 100;

	public bool pointerBG;

	//Canvas
	private Canvas canvas;

	// Start is called before the first frame update
	void Start()
	{
		// Needs a GameObject named "Canvas" that also has a GraphicRaycaster; the raycast in
		// Update depends on it.
		canvas = GameObject.Find("Canvas").GetComponent<Canvas>();

		pointerBG = false;
	}

    private void Update()
    {
        // Touch count and mouse-down are both required, so the check runs once per press, not on
        // every frame of a touch.
        if (Input.touchCount == 1 && Input.GetMouseButtonDown(0))
        {
            PointerEventData dat = new PointerEventData(EventSystem.current);
            dat.position = Input.mousePosition;

            GraphicRaycaster gra = canvas.GetComponent<GraphicRaycaster>();

            List<RaycastResult> resultObjs = new List<RaycastResult>();

            gra.Raycast(dat, resultObjs);

            // Only the first entry in the list decides; both branches break after it.
            foreach (RaycastResult res in resultObjs)
            {
                if (res.gameObject.transform.name == "Panel_Dressing")
                {
                    pointerBG = true;
                    break;
                }
                else
                {
                    pointerBG = false;
                    break;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Releasing clears the flag, so a later drag that starts elsewhere cannot rotate the
            // model.
            pointerBG = false;
        }

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && pointerBG)
            {
                float m_X;
                m_X = Input.GetAxis("Mouse X");

                // A negative Mouse X, a leftward drag, gives a positive turn about local up.
                transform.Rotate(Vector3.up, -m_X * speed * Time.deltaTime, Space.Self);

            }
        }
    }
}
