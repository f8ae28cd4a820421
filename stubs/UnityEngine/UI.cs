// Stand-in for part of the Unity engine: the UI (Canvas, CanvasGroup, Text, Image, Button, Slider, ScrollRect, GridLayoutGroup), EventTrigger and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // The UI root: its object's RectTransform is the screen in pixels, at the world origin, 100 UI units a world unit.
    public sealed class Canvas : Behaviour, UI.IRectOwner
    {
        internal override void OnAdded()
        {
            RectTransform rt = gameObject.MakeRect();
            rt.sizeDelta = new Vector2(Screen.width, Screen.height);
            rt.position = Vector3.zero;
            rt.localScale = new Vector3(0.01f, 0.01f, 1f);
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        float m_Alpha = 1f;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] internal List<Delegate> calls = new List<Delegate>();
        internal void Remove(Delegate d) => calls.RemoveAll(c => c.Equals(d));
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => calls.Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { foreach (Delegate d in calls.ToArray()) ((UnityAction)d)(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        public void Invoke(T0 arg0) { foreach (Delegate d in calls.ToArray()) ((UnityAction<T0>)d)(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select, Deselect,
        Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    public class UIBehaviour : MonoBehaviour, UI.IRectOwner { }

    public class EventSystem : UIBehaviour { }

    public class BaseEventData
    {
        /// <summary>
        /// The EventSystem argument is dropped here, unlike Unity's BaseEventData, which keeps it
        /// to reach the current input module and selected object.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class EventTrigger : MonoBehaviour
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        [SerializeField] List<Entry> m_Delegates = new List<Entry>();
        public List<Entry> triggers { get => m_Delegates; set => m_Delegates = value; }
    }
}

namespace UnityEngine.UI
{
    // Components that give their object a RectTransform when added.
    internal interface IRectOwner { }

    public class Graphic : UIBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value ?? ""; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] float m_FillAmount = 1f;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        /// <summary>
        /// Changing minValue or maxValue leaves the stored value as it is, unlike Unity, which
        /// clamps the value into the new range.
        /// </summary>
        public float minValue { get => m_MinValue; set => m_MinValue = value; }
        public float maxValue { get => m_MaxValue; set => m_MaxValue = value; }
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
    }

    // Moves its content across its viewport; velocity is nonzero only while the player drags it.
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content, m_Viewport;
        public RectTransform content { get => m_Content; set => m_Content = value; }
        public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
        public Vector2 velocity { get; set; }
        RectTransform View => m_Viewport != null ? m_Viewport : (RectTransform)transform;

        // Content's lower-left corner in the viewport's space.
        Vector2 ContentMin => View.InverseTransformPoint(m_Content.TransformPoint(m_Content.rect.min));

        float Get(int axis)
        {
            if (m_Content == null) return 0f;
            float hidden = m_Content.rect.size[axis] - View.rect.size[axis];
            return Math.Abs(hidden) < 1e-4f ? 0f : (View.rect.min[axis] - ContentMin[axis]) / hidden;
        }
        void Set(int axis, float v)
        {
            if (m_Content == null || float.IsNaN(v) || float.IsInfinity(v)) return;
            float hidden = m_Content.rect.size[axis] - View.rect.size[axis];
            float delta = View.rect.min[axis] - v * hidden - ContentMin[axis];
            Vector3 p = m_Content.localPosition;
            p[axis] += delta;
            m_Content.localPosition = p;
        }
        public float horizontalNormalizedPosition { get => Get(0); set => Set(0, value); }
        public Vector2 normalizedPosition { get => new Vector2(Get(0), Get(1)); set { Set(0, value.x); Set(1, value.y); } }
    }

    // Lays its active children in one row, cellSize plus spacing apart, and sizes itself to hold them.
    public class GridLayoutGroup : UIBehaviour
    {
        [SerializeField] Vector2 m_CellSize = new Vector2(100, 100), m_Spacing;
        public Vector2 cellSize { get => m_CellSize; set => m_CellSize = value; }
        public Vector2 spacing { get => m_Spacing; set => m_Spacing = value; }

        internal void Layout()
        {
            RectTransform rt = (RectTransform)transform;
            List<RectTransform> kids = new List<RectTransform>();
            foreach (Transform ch in rt.children) if (ch.gameObject.activeSelf && ch is RectTransform r) kids.Add(r);
            int n = kids.Count;
            // The group widens itself to fit its cells in one row here, unlike Unity's
            // GridLayoutGroup, which wraps cells into rows and columns within its own rect and
            // leaves its size to other components such as ContentSizeFitter.
            rt.sizeDelta = new Vector2(n * m_CellSize.x + Math.Max(0, n - 1) * m_Spacing.x, rt.sizeDelta.y);
            Rect rect = rt.rect;
            for (int i = 0; i < n; i++)
            {
                RectTransform c = kids[i];
                c.sizeDelta = m_CellSize;
                c.anchoredPosition = new Vector2(rect.xMin + i * (m_CellSize.x + m_Spacing.x) + m_CellSize.x * c.pivot.x,
                    rect.center.y + (c.pivot.y - 0.5f) * m_CellSize.y);
            }
        }
    }

    internal static class LayoutPass
    {
        internal static void Run()
        {
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                GridLayoutGroup g = go.GetComponent<GridLayoutGroup>();
                if (g != null && g.enabled) g.Layout();
            }
        }
    }
}
