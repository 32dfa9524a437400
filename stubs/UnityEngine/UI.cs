// Stand-in for Unity's engine: UI (RectTransform, Graphic, Text, Image keep state; ScrollRect follows drags).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        /// <summary>
        /// Stored alone here, not tied to anchors and rect as in Unity.
        /// </summary>
        public Vector2 sizeDelta { get; set; }

        // Anchors and pivot are taken as centred, so this is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            if (source is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// Keeps state and renders nothing, unlike Unity.
    /// </summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            color = ((Graphic)source).color;
        }
    }

    public class Text : Graphic
    {
        string textField = "";

        public string text { get => textField; set => textField = value ?? ""; }
        public Font font { get; set; }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var t = (Text)source;
            text = t.text; font = t.font;
        }
    }

    public class Image : Graphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var i = (Image)source;
            sprite = i.sprite; fill = i.fill;
        }
    }

    public class ScrollRect : Behaviour, IDragHandler
    {
        public RectTransform content { get; set; }
        internal bool horizontal { get; set; } = true;
        internal bool vertical { get; set; } = true;

        /// <summary>
        /// Moves the content by the raw delta with no bounds, elasticity or inertia, unlike Unity's
        /// ScrollRect.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 p = content.anchoredPosition;
            content.anchoredPosition = new Vector2(horizontal ? p.x + eventData.delta.x : p.x, vertical ? p.y + eventData.delta.y : p.y);
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            var s = (ScrollRect)source;
            content = (RectTransform)remap(s.content);
            horizontal = s.horizontal; vertical = s.vertical;
        }
    }
}
