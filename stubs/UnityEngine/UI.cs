// Stand-in for Unity's UI widgets and events: they hold their state and run their handlers; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>Handlers set "in the inspector" (persistent: RemoveAllListeners keeps them) and at run time.</summary>
    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase CloneEvent();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> persistent = new List<UnityAction>();
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            foreach (UnityAction call in persistent.ToArray()) call();
            foreach (UnityAction call in listeners.ToArray()) call();
        }
        internal override UnityEventBase CloneEvent()
        {
            UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType());
            copy.persistent.AddRange(persistent);
            return copy;
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        [NonSerialized] readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg)
        {
            foreach (UnityAction<T0> call in persistent.ToArray()) call(arg);
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg);
        }
        internal override UnityEventBase CloneEvent()
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType());
            copy.persistent.AddRange(persistent);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = Color.black;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>Interactable here and in every CanvasGroup above it, as Unity's UI decides.</summary>
        public bool IsInteractable()
        {
            if (!interactable || !isActiveAndEnabled) return false;
            for (Transform t = transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable) return false;
            }
            return true;
        }
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool isOnValue;
        public bool isOn
        {
            get { return isOnValue; }
            set { if (isOnValue == value) return; isOnValue = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Changing minValue or maxValue does not clamp the current value again, unlike Unity,
        /// whose setters clamp it at once.
        /// </summary>
        public float minValue;
        public float maxValue = 1;
        [SerializeField] float current;
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        [SerializeField] string textValue = string.Empty;
        public string text
        {
            get { return textValue; }
            set
            {
                string v = value ?? string.Empty;
                if (v == textValue) return;
                textValue = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
