// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): widgets keep their state and invoke their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) => _listeners.Add(a);
        public void RemoveListener(UnityAction a) => _listeners.Remove(a);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke() { foreach (UnityAction a in _listeners.ToArray()) a(); }
    }

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> _listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> a) => _listeners.Add(a);
        public void RemoveListener(UnityAction<T> a) => _listeners.Remove(a);
        public void RemoveAllListeners() => _listeners.Clear();
        public void Invoke(T v) { foreach (UnityAction<T> a in _listeners.ToArray()) a(v); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 position, pressPosition; }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        /// <summary>
        /// CrossFadeAlpha sets color.a at once and ignores the duration, unlike Unity, which fades
        /// the canvas renderer's alpha over time and leaves color alone.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        /// <summary>About 30 characters a line at 30 units a line.</summary>
        public float preferredWidth => 10 * text.Length;
        public float preferredHeight => 30 * Math.Max(1, (text.Length + 29) / 30);
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        /// <summary>
        /// Unlike Unity, where image is the target graphic as an Image and may be null, this finds
        /// or adds an Image on the same object.
        /// </summary>
        public Image image => GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn { get => _isOn; set { if (_isOn == value) return; _isOn = value; onValueChanged.Invoke(value); } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0, maxValue = 1;
        float _value;
        public float value
        {
            get => _value;
            set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == _value) return; _value = v; onValueChanged.Invoke(v); }
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string _text = "";
        public string text { get => _text; set { if (_text == value) return; _text = value ?? ""; onValueChanged.Invoke(_text); } }
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
        public bool horizontal = true, vertical = true;
    }

    public class Mask : MonoBehaviour { }
}
