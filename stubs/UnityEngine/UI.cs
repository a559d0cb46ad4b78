// Stand-in for Unity's UI, events and event system (not Unity's code): buttons, sliders, texts, images, canvases
// and the raycast that finds the graphics under the pointer.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    /// <summary>
    /// Events invoke a copy of their listener list, so a listener added mid-call waits for the next
    /// call; GraphicRaycaster hit-tests enabled graphics against a pointer position.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in listeners.ToList()) l(arg0); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() => current = this;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (gameObject.activeInHierarchy && enabled && interactable) onClick.Invoke();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged { get; } = new SliderEvent();
        /// <summary>
        /// Plain fields here, so changing a bound leaves value unclamped until it is next set;
        /// Unity's setters clamp it again at once.
        /// </summary>
        public float minValue, maxValue = 1;
        public bool wholeNumbers;
        float current;

        public float value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = (float)System.Math.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Graphic : MonoBehaviour
    {
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }

    public class GraphicRaycaster : MonoBehaviour
    {
        // The active graphics under this canvas at the pointer, topmost (drawn last) first.
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var origin = transform.position;
            var hits = new List<RaycastResult>();
            foreach (var g in Walk(transform))
            {
                var p = g.transform.position - origin;
                var scale = g.transform.lossyScale;
                var size = g.rectTransform.sizeDelta;
                float dx = eventData.position.x - Screen.width / 2f - p.x, dy = eventData.position.y - Screen.height / 2f - p.y;
                // The pointer is measured from the screen centre against each graphic's offset
                // from the canvas, ignoring rotation and raycastTarget, which Unity's raycaster
                // both honour.
                if (System.Math.Abs(dx) <= size.x * scale.x / 2 && System.Math.Abs(dy) <= size.y * scale.y / 2 && size.x > 0 && size.y > 0)
                    hits.Insert(0, new RaycastResult { gameObject = g.gameObject });
            }
            resultAppendList.AddRange(hits);
        }

        static IEnumerable<Graphic> Walk(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) yield break;
            foreach (var g in t.gameObject.components.OfType<Graphic>().Where(g => g.enabled)) yield return g;
            foreach (Transform child in t)
                foreach (var g in Walk(child)) yield return g;
        }
    }
}
