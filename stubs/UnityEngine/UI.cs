// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the
// controls hold their values and tell their listeners; layout groups stack their children and a scroll
// view's scrollbar moves its content; the pointer hits the raycast targets under it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Runtime listeners, which Instantiate leaves behind, as Unity does; and calls wired as the
    /// inspector wires them (a method of an object), which a copy keeps, pointed into the copy.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [Serializable]
        class PersistentCall
        {
            public Object target;
            public string methodName;
        }

        [NonSerialized] List<UnityAction> listeners;
        List<PersistentCall> persistentCalls = new List<PersistentCall>();
        public void AddListener(UnityAction call) { (listeners ?? (listeners = new List<UnityAction>())).Add(call); }
        public void AddPersistentListener(UnityAction call) { persistentCalls.Add(new PersistentCall { target = (Object)call.Target, methodName = call.Method.Name }); }
        public void RemoveAllListeners() { listeners?.Clear(); }
        /// <summary>(For the host) whether a method of that object is wired here as the inspector wires it.</summary>
        public bool Calls(Object target, string methodName) { return persistentCalls.Any(p => p.target == target && p.methodName == methodName); }
        public void Invoke()
        {
            foreach (PersistentCall p in persistentCalls.ToList())
                p.target.GetType().GetMethod(p.methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes).Invoke(p.target, null);
            if (listeners != null) foreach (UnityAction a in listeners.ToList()) a();
        }
    }

    /// <summary>
    /// This event holds runtime listeners only; unlike Unity's generic events, it keeps no calls
    /// wired as the inspector wires them.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        [NonSerialized] List<UnityAction<T0>> listeners;
        public void AddListener(UnityAction<T0> call) { (listeners ?? (listeners = new List<UnityAction<T0>>())).Add(call); }
        public void RemoveAllListeners() { listeners?.Clear(); }
        public void Invoke(T0 arg) { if (listeners != null) foreach (UnityAction<T0> a in listeners.ToList()) a(arg); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class AbstractEventData { }
    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

        /// <summary>A finger lifted over a raycast target clicks the button (or flips the toggle) that holds it, itself or a parent.</summary>
        void Update()
        {
            // A release alone clicks, wherever the press began, while Unity clicks only when press
            // and release land on the same object.
            if (!Input.GetMouseButtonUp(0)) return;
            UI.Graphic top = Raycast(Input.mousePosition);
            for (Transform t = top == null ? null : top.transform; t != null; t = t.parent)
            {
                var handlers = t.GetComponents<UI.Selectable>().Where(s => s is UI.Button || s is UI.Toggle).ToList();
                if (handlers.Count == 0) continue;
                foreach (UI.Selectable s in handlers.Where(s => s.enabled && s.interactable))
                {
                    if (s is UI.Button b) b.onClick.Invoke();
                    // A tap does not turn off the toggle that is on in its group.
                    if (s is UI.Toggle toggle && !(toggle.isOn && toggle.group != null)) toggle.isOn = !toggle.isOn;
                }
                return;
            }
        }

        /// <summary>Whether the pointer is over an active UI raycast target.</summary>
        public bool IsPointerOverGameObject(int pointerId = -1)
        {
            // pointerId is ignored: the mouse position stands for every pointer.
            return Raycast(Input.mousePosition) != null;
        }

        /// <summary>
        /// The topmost raycast target under the point: canvases by their sorting order, then a later
        /// sibling over an earlier one and a child over its parent; a CanvasGroup that does not block
        /// raycasts lets them through its children.
        /// </summary>
        static UI.Graphic Raycast(Vector2 p)
        {
            UI.Graphic top = null;
            foreach (GameObject root in Engine.Roots.OrderBy(r => r.GetComponent<Canvas>()?.sortingOrder ?? 0)) Raycast(root.transform, p, ref top);
            return top;
        }

        static void Raycast(Transform t, Vector2 p, ref UI.Graphic top)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (!t.gameObject.activeInHierarchy || (group != null && group.enabled && !group.blocksRaycasts)) return;
            UI.Graphic g = t.GetComponent<UI.Graphic>();
            if (g != null && g.enabled && g.raycastTarget && t is RectTransform r && r.Contains(p)) top = g;
            foreach (Transform child in t) Raycast(child, p, ref top);
        }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField] float groupAlpha = 1f;
        public float alpha { get { return groupAlpha; } set { groupAlpha = Mathf.Clamp01(value); } }
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        /// <summary>With no camera the point is already in screen pixels, as on an overlay canvas.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper : IDisposable
    {
        public int currentVertCount { get; private set; }
        public void Clear() { currentVertCount = 0; }
        public void Dispose() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color graphicColor = Color.white;
        public bool raycastTarget = true;
        public virtual Color color { get { return graphicColor; } set { graphicColor = value; } }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        [SerializeField] string content = "";
        public Font font = new Font();
        public int fontSize = 14;
        /// <summary>
        /// Unity's Text is a raycast target by default, but here it starts as none, so a text never
        /// catches a tap.
        /// </summary>
        public Text() { raycastTarget = false; }
        public virtual string text { get { return content; } set { content = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        /// <summary>
        /// This does nothing, while Unity sizes the rectangle to the sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Toggles of one group: turning one on turns the others off.</summary>
    public class ToggleGroup : UIBehaviour { }

    public class Toggle : Selectable
    {
        [SerializeField] bool on;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (value && group != null)
                    foreach (Toggle t in Engine.FindAll(typeof(Toggle)).Cast<Toggle>().Where(t => t != this && t.group == group && t.on).ToList())
                    {
                        t.on = false;
                        t.onValueChanged.Invoke(false);
                    }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] float current;
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float current;
        public float size = 0.2f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float value
        {
            get { return current; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string content = "";
        public Text textComponent;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public string text
        {
            get { return content; }
            set
            {
                // Unity's InputField returns at once when the text is unchanged, but here every
                // set calls onValueChanged, even with the same text.
                content = value ?? "";
                if (textComponent != null) textComponent.text = content;
                onValueChanged.Invoke(content);
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        [SerializeField] int current;
        [SerializeField] List<OptionData> optionList = new List<OptionData>();
        public Text captionText;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        public List<OptionData> options { get { return optionList; } set { optionList = value; } }
        public int value
        {
            get { return current; }
            set
            {
                int v = Mathf.Clamp(value, 0, Mathf.Max(0, optionList.Count - 1));
                if (v == current) return;
                current = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }
        public void RefreshShownValue()
        {
            if (captionText != null && current < optionList.Count) captionText.text = optionList[current].text;
        }
    }

    /// <summary>Stacks the active children from its top edge down (vertical) or from its left edge (horizontal).</summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        public float spacing;
        protected abstract bool Vertical { get; }

        internal static void LayoutAll()
        {
            foreach (LayoutGroup g in Engine.FindAll(typeof(LayoutGroup)).Cast<LayoutGroup>().Where(g => g.enabled).ToList()) g.Layout();
            foreach (ScrollRect s in Engine.FindAll(typeof(ScrollRect)).Cast<ScrollRect>().Where(s => s.enabled).ToList()) s.Follow();
        }

        /// <summary>Places the children; the group's rectangle grows to hold them.</summary>
        internal void Layout()
        {
            var rect = (RectTransform)transform;
            var items = transform.children.OfType<RectTransform>().Where(c => c.gameObject.activeSelf).ToList();
            float length = items.Sum(c => Vertical ? c.sizeDelta.y * c.localScale.y : c.sizeDelta.x * c.localScale.x) + spacing * Mathf.Max(0, items.Count - 1);
            // Unity's layout groups leave their own size alone and a ContentSizeFitter resizes
            // them; here the group takes the stacked length. For example, children 40 and 60 high
            // with spacing 10 make it 110, and their centres land at 35 and -25 from the group's
            // centre.
            if (Vertical) rect.sizeDelta = new Vector2(rect.sizeDelta.x, length);
            else rect.sizeDelta = new Vector2(length, rect.sizeDelta.y);
            float at = 0f;
            foreach (RectTransform c in items)
            {
                float size = Vertical ? c.sizeDelta.y * c.localScale.y : c.sizeDelta.x * c.localScale.x;
                c.localPosition = Vertical ? new Vector3(0, length / 2f - at - size / 2f, 0) : new Vector3(at + size / 2f - length / 2f, 0, 0);
                at += size + spacing;
            }
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { protected override bool Vertical { get { return true; } } }
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { protected override bool Vertical { get { return false; } } }

    /// <summary>A scroll view: its own rectangle is the viewport; the scrollbar's value places the content (vertical: 1 at the top, horizontal: 0 at the left).</summary>
    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public bool vertical = true;
        public Scrollbar verticalScrollbar;
        public Scrollbar horizontalScrollbar;

        internal void Follow()
        {
            if (content == null) return;
            var view = (RectTransform)transform;
            // Only one axis follows, and only through the scrollbar: dragging does not move the
            // content, unlike Unity's ScrollRect.
            if (vertical && verticalScrollbar != null)
            {
                float extra = Mathf.Max(0f, content.sizeDelta.y - view.sizeDelta.y);
                content.localPosition = new Vector3(content.localPosition.x, view.sizeDelta.y / 2f - content.sizeDelta.y / 2f + (1f - verticalScrollbar.value) * extra, 0);
            }
            else if (!vertical && horizontalScrollbar != null)
            {
                float extra = Mathf.Max(0f, content.sizeDelta.x - view.sizeDelta.x);
                content.localPosition = new Vector3(content.sizeDelta.x / 2f - view.sizeDelta.x / 2f - horizontalScrollbar.value * extra, content.localPosition.y, 0);
            }
        }
    }
}
