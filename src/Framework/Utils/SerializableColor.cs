using System;
using UnityEngine;

namespace H.Framework.Utils
{
    /// <summary>
    /// A colour kept as four serialized channels, read as a Color.
    /// </summary>
    [Serializable]
    public class SerializableColor
    {
        public float r = 1f;
        public float g = 1f;
        public float b = 1f;
        public float a = 1f;

        public static implicit operator Color(SerializableColor color)
        {
            return color == null ? Color.white : new Color(color.r, color.g, color.b, color.a);
        }
    }
}
