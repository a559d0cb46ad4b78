/*
 * Rotates this object two ways. After 2 seconds without a drag, it spins slowly around world up. A
 * single-finger drag that begins on Image_BackGround in Canvas_Other turns it around world right
 * and world up. OnEnable clears the drag flag and the idle timer, so every activation waits 2
 * seconds before auto-spinning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class RotateModelOther : MonoBehaviour
{
	public float speed = 100;
	/// <summary>
	/// Idle spin rate in degrees per second.
	/// </summary>
	public float speeds = 10;

	public bool pointerBG;

	/// <summary>
	/// Seconds since the last drag. It is reset on a press over the background and on every drag
	/// frame.
	/// </summary>
	private float timer;

	//Canvas
	private Canvas canvas;
	void OnEnable()
	{
		pointerBG = false;
		timer = 0;
	}
	// Start is called before the first frame update
	void Start()
	{
		canvas = GameObject.Find("Canvas_Other").GetComponent<Canvas>();

		pointerBG = false;
	}

    private void Update()
    {
        // Once the timer reaches 2, the spin continues every frame until a drag resets it to zero.
        if (!pointerBG)
        {
            timer += Time.deltaTime;
            if (timer >= 2.0f)
            {
                transform.Rotate(Vector3.up, speeds * Time.deltaTime, Space.World);
            }
        }

        if (Input.touchCount == 1 && Input.GetMouseButtonDown(0))
        {
            PointerEventData dat = new PointerEventData(EventSystem.current);
            dat.position = Input.mousePosition;

            GraphicRaycaster gra = canvas.GetComponent<GraphicRaycaster>();

            List<RaycastResult> resultObjs = new List<RaycastResult>();

            gra.Raycast(dat, resultObjs);

            // Only the first hit is checked. A press that does not start on the background leaves
            // pointerBG unchanged.
            foreach (RaycastResult res in resultObjs)
            {
                if (res.gameObject.transform.name == "Image_BackGround")
                {
                    timer = 0;
                    pointerBG = true;
                }
                break;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            pointerBG = false;
        }

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved && pointerBG)
            {
                timer = 0;
                float m_X, m_Y;
                m_X = Input.GetAxis("Mouse X");
                m_Y = Input.GetAxis("Mouse Y");

                // Vertical movement turns the object around world right, and horizontal movement
                // (negated) around world up.
                transform.Rotate(Vector3.right, m_Y * speed * Time.deltaTime, Space.World);
                transform.Rotate(Vector3.up, -m_X * speed * Time.deltaTime, Space.World);

            }
        }
    }
}
