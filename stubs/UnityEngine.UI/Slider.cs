// Stand-in for UnityEngine.UI.Slider (Unity can't be had here): a Selectable with a value kept
// within its range, its fill rect, and onValueChanged fired when the value changes. Nothing is
// drawn.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.Events;

    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable
    {
        /// <summary>The range of the value, Unity's default 0..1.</summary>
        internal float minValue = 0f;
        internal float maxValue = 1f;

        private float currentValue;
        private RectTransform fillRectValue;
        private SliderEvent onValueChangedValue = new SliderEvent();

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        /// <summary>Kept within minValue..maxValue; a change fires onValueChanged.</summary>
        public float value
        {
            get { return this.currentValue; }
            set
            {
                float clamped = Mathf.Clamp(value, this.minValue, this.maxValue);
                if (this.currentValue != clamped)
                {
                    this.currentValue = clamped;
                    this.onValueChangedValue.Invoke(clamped);
                }
            }
        }

        public RectTransform fillRect
        {
            get { return this.fillRectValue; }
            set { this.fillRectValue = value; }
        }

        public SliderEvent onValueChanged
        {
            get { return this.onValueChangedValue; }
            set { this.onValueChangedValue = value; }
        }
    }
}
