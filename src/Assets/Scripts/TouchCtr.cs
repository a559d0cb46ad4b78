/*
 * Lets touch input turn and resize the object it sits on. One finger rotates it about the world
 * vertical axis. Two fingers scale it by how much their spacing changes between frames, using the
 * last two touches kept in fields as the baseline.
 */
using UnityEngine;

public class TouchCtr : MonoBehaviour
{
    private Touch oldTouch1;
    private Touch oldTouch2;
    void Start()
    {

    }

    void Update()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }

        if (Input.touchCount == 1)
        {
            Touch touch1 = Input.GetTouch(0);
            Vector2 deltaPos = touch1.deltaPosition;

            // Turns by as many degrees as the finger moved horizontally in pixels this frame.
            transform.Rotate(Vector3.down * deltaPos.x, Space.World);
            return;
        }

        /*缩放 放大*/
        Touch newTouch1 = Input.GetTouch(0);
        Touch newTouch2 = Input.GetTouch(1);

        // When the second finger lands there is no earlier spacing to compare, so the pair is only
        // recorded as the baseline.
        if (newTouch2.phase == TouchPhase.Began)
        {
            oldTouch2 = newTouch2;
            oldTouch1 = newTouch1;
            return;
        }

        //计算老的两点距离和新的两点间距离，变大要放大模型，变小要缩放模型
        float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
        float newDistance = Vector2.Distance(newTouch1.position, newTouch2.position);

        //两个距离之差，为正表示放大手势， 为负表示缩小手势
        float offset = newDistance - oldDistance;

        //放大因子， 一个像素按 0.01倍来算(100可调整)
        float scaleFactor = offset / 100f;
        Vector3 localScale = transform.localScale;
        Vector3 scale = new Vector3(localScale.x + scaleFactor,
            localScale.y + scaleFactor,
            localScale.z + scaleFactor);

        // Keeps every axis above 0.2; a pinch that would go lower is ignored for that frame, but
        // the baseline below still moves on.
        if (scale.x > 0.2f && scale.y > 0.2f && scale.z > 0.2f)
        {
            transform.localScale = scale;
        }


        //记住最新的触摸点，下次使用
        oldTouch1 = newTouch1;
        oldTouch2 = newTouch2;
    }
}
