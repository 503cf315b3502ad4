// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity can't be had here): keys of time,
// value and tangents, evaluated as Unity does, with a cubic Hermite segment between neighbouring
// keys and the end values held before the first key and after the last.
namespace UnityEngine
{
    using System;

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;
        [SerializeField] private float m_InTangent;
        [SerializeField] private float m_OutTangent;

        /// <summary>A key with flat tangents, as Unity's Keyframe(time, value).</summary>
        internal Keyframe(float time, float value)
            : this(time, value, 0f, 0f)
        {
        }

        internal Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.m_Time = time;
            this.m_Value = value;
            this.m_InTangent = inTangent;
            this.m_OutTangent = outTangent;
        }

        public float time
        {
            get { return this.m_Time; }
        }

        internal float value
        {
            get { return this.m_Value; }
        }

        /// <summary>The slope arriving at the key.</summary>
        internal float inTangent
        {
            get { return this.m_InTangent; }
        }

        /// <summary>The slope leaving the key.</summary>
        internal float outTangent
        {
            get { return this.m_OutTangent; }
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        /// <summary>A curve through the keys, which are kept sorted by time.</summary>
        internal AnimationCurve(params Keyframe[] keys)
        {
            this.m_Curve = (Keyframe[])(keys ?? new Keyframe[0]).Clone();
            Array.Sort(this.m_Curve, (a, b) => a.time.CompareTo(b.time));
        }

        /// <summary>An empty curve, as the serializer makes one before it fills it.</summary>
        internal AnimationCurve()
            : this(new Keyframe[0])
        {
        }

        public int length
        {
            get { return this.Keys.Length; }
        }

        public Keyframe this[int index]
        {
            get { return this.Keys[index]; }
        }

        private Keyframe[] Keys
        {
            get { return this.m_Curve ?? (this.m_Curve = new Keyframe[0]); }
        }

        /// <summary>
        /// The curve's value at the time: 0 without keys, the first or last value outside the
        /// keys, otherwise the Hermite segment between the two keys around the time (a step when
        /// a tangent is infinite, as Unity's constant keys).
        /// </summary>
        public float Evaluate(float time)
        {
            Keyframe[] keys = this.Keys;
            if (keys.Length == 0)
            {
                return 0f;
            }

            if (time <= keys[0].time)
            {
                return keys[0].value;
            }

            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }

            int next = 1;
            while (keys[next].time < time)
            {
                next++;
            }

            Keyframe k0 = keys[next - 1];
            Keyframe k1 = keys[next];
            float span = k1.time - k0.time;
            if (span <= 0f || float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }

            float s = (time - k0.time) / span;
            float s2 = s * s;
            float s3 = s2 * s;
            float h00 = 2f * s3 - 3f * s2 + 1f;
            float h10 = s3 - 2f * s2 + s;
            float h01 = -2f * s3 + 3f * s2;
            float h11 = s3 - s2;
            return h00 * k0.value + h10 * span * k0.outTangent + h01 * k1.value + h11 * span * k1.inTangent;
        }
    }
}
