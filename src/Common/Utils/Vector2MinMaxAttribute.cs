using UnityEngine;

namespace H.Common.Utils
{
    /// <summary>
    /// Marks a Vector2 field as a range between min and max, for the inspector.
    /// </summary>
    public class Vector2MinMaxAttribute : PropertyAttribute
    {
        public float Min { get; private set; }
        public float Max { get; private set; }
        public bool ShowDebugValues { get; set; }

        public Vector2MinMaxAttribute(float min, float max)
        {
            this.Min = min;
            this.Max = max;
        }
    }
}
