// Stand-in for the Unity engine: UI graphics, controls and the scroll view (plain data, nothing is drawn). Not Unity's code.
using System;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    [RequireComponent(typeof(RectTransform))]
    public class RawImage : Graphic
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class CanvasScaler : MonoBehaviour
    {
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    /// <summary>Invokes onClick on a left click or a submit while active, enabled and interactable.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left)
            {
                OnSubmit(eventData);
            }
        }

        public void OnSubmit(BaseEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }
    }

    /// <summary>Setting a different value invokes onValueChanged; no clamping.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                if (m_Value != value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>A slider's value and onValueChanged, which a scroll view follows (in Unity the two controls are separate).</summary>
    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Slider
    {
    }

    /// <summary>A clamped scroll view: normalizedPosition stays within 0..1, and its y follows the vertical scrollbar's value.</summary>
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : MonoBehaviour
    {
        private Scrollbar m_VerticalScrollbar;
        private Vector2 m_NormalizedPosition;
        public RectTransform content { get; set; }

        public Scrollbar verticalScrollbar
        {
            get => m_VerticalScrollbar;
            set
            {
                if (m_VerticalScrollbar != value)
                {
                    m_VerticalScrollbar = value;
                    value?.onValueChanged.AddListener(y =>
                    {
                        if (m_VerticalScrollbar == value)
                        {
                            normalizedPosition = new Vector2(normalizedPosition.x, y);
                        }
                    });
                }
            }
        }

        public Vector2 normalizedPosition
        {
            get => m_NormalizedPosition;
            set => m_NormalizedPosition = new Vector2(Mathf.Clamp01(value.x), Mathf.Clamp01(value.y));
        }
    }
}
