/*
 * Stand-in for Unity's UI (UnityEngine.UI: Image, Text, Button, Slider, Toggle; CanvasGroup),
 * UnityEngine.Events (UnityAction, UnityEvent) and UnityEngine.EventSystems (the pointer
 * interfaces). Controls keep their state. Clicks reach a Button through Engine, as the event
 * system does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;
        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public class Selectable : Behaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [SerializeField] float m_MaxValue = 1, m_Value;

        public float maxValue { get => m_MaxValue; set { m_MaxValue = value; m_Value = Mathf.Clamp(m_Value, 0, m_MaxValue); } }
        /// <summary>
        /// The lower bound is fixed at 0 here; Unity's Slider clamps to its settable minValue and
        /// can round to whole numbers.
        /// </summary>
        public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, 0, m_MaxValue); }
    }

    public class Toggle : Selectable
    {
        [SerializeField] bool m_IsOn;
        /// <summary>
        /// Setting isOn raises no event here, unlike Unity's Toggle, which invokes onValueChanged.
        /// </summary>
        public bool isOn { get => m_IsOn; set => m_IsOn = value; }
    }
}
