// Stand-in for the Unity engine: UnityEngine.UI. Graphics keep their colour and sprite; ScrollRect moves its
// content under a drag.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Text : MaskableGraphic
    {
        public string text;
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float size;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class CanvasRenderer : Component { }

    public class Mask : MonoBehaviour
    {
        public bool showMaskGraphic = true;
    }

    /// <summary>A drag moves the content along its enabled axes; Clamped keeps the content covering the viewport.</summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }

        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public MovementType movementType = MovementType.Elastic;
        public bool inertia = true;
        public float scrollSensitivity = 1f;

        Vector2 pointerStart;
        Vector2 contentStart;

        public void OnBeginDrag(PointerEventData eventData)
        {
            pointerStart = eventData.position;
            contentStart = content.anchoredPosition;
        }

        public void OnDrag(PointerEventData eventData)
        {
            Vector2 moved = eventData.position - pointerStart;
            Vector2 position = content.anchoredPosition;
            if (horizontal) position.x = Clamp(contentStart.x + moved.x, content.sizeDelta.x, viewport.sizeDelta.x);
            if (vertical) position.y = Clamp(contentStart.y + moved.y, content.sizeDelta.y, viewport.sizeDelta.y);
            content.anchoredPosition = position;
        }

        /// <summary>
        /// Ends a drag with nothing done, so inertia is ignored, unlike Unity, where content keeps
        /// moving after release.
        /// </summary>
        public void OnEndDrag(PointerEventData eventData) { }

        float Clamp(float position, float contentSize, float viewportSize)
        {
            // Elastic acts like Unrestricted here, unlike Unity, where Elastic content springs
            // back inside the viewport.
            if (movementType != MovementType.Clamped) return position;
            float slack = Math.Max(0f, (contentSize - viewportSize) / 2f);
            return Mathf.Clamp(position, -slack, slack);
        }
    }
}
