// Stand-in for Unity's UI: plain stored state. Setting Text.text prints "[text] OBJECT: TEXT".
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown = string.Empty;

        public TextAnchor alignment { get; set; }

        public string text
        {
            get { return shown; }
            set
            {
                shown = value;
                Console.WriteLine("[text] " + gameObject.name + ": " + value);
            }
        }
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;

        /// <summary>Sets the colour at once.</summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Unity tweens the canvas renderer's colour over the duration and leaves color
            // unchanged. This stub sets color at once and ignores the other arguments.
            color = targetColor;
        }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, DecimalNumber }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string value = string.Empty;

        public ContentType contentType { get; set; }
        public OnChangeEvent onValueChange { get; set; } = new OnChangeEvent();

        /// <summary>A change fires onValueChange.</summary>
        public string text
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                onValueChange.Invoke(value);
            }
        }
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;
        ToggleGroup toggleGroup;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null)
                {
                    toggleGroup.toggles.Remove(this);
                }
                toggleGroup = value;
                if (value != null)
                {
                    value.toggles.Add(this);
                }
            }
        }

        /// <summary>A change fires onValueChanged; switched on in a group, it first switches the others off.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (on && toggleGroup != null)
                {
                    foreach (Toggle other in toggleGroup.toggles.ToArray())
                    {
                        if (other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();
    }

    public class Slider : Selectable
    {
        float current;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;

        public float value
        {
            get { return current; }
            // Clamps to the range as Unity does, but fires no onValueChanged event, which Unity's
            // Slider invokes on a change.
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class Scrollbar : Selectable
    {
        /// <summary>
        /// Stored without clamping here; Unity's Scrollbar clamps the value to 0..1.
        /// </summary>
        public float value { get; set; }
    }
}
