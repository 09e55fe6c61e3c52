// Stand-in for UnityEngine.UI.Slider: a value clamped to 0..maxValue; a change invokes onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float maximum = 1f, current;

        public RectTransform fillRect { get; set; }
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value { get => current; set => Set(value); }
        public float maxValue
        {
            get => maximum;
            set { if (maximum == value) return; maximum = value; Set(current); }
        }

        void Set(float input)
        {
            // The lower bound is always 0 here, unlike Unity's Slider, which clamps from minValue.
            float v = Mathf.Clamp(input, 0f, maximum);
            if (current == v) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }
}
