// Stand-in for UnityEngine.Color and Color32 (Unity can't be had here): RGBA colours as floats
// in 0..1 or as bytes, with Unity's named colours, Lerp, scaling and approximate equality.
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        /// <summary>
        /// Unity also has a Color(r, g, b) constructor that sets alpha to 1; this stub has only the
        /// four-channel one.
        /// </summary>
        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color red
        {
            get { return new Color(1f, 0f, 0f, 1f); }
        }

        public static Color green
        {
            get { return new Color(0f, 1f, 0f, 1f); }
        }

        /// <summary>Unity's yellow is (1, 0.92, 0.016), not pure (1, 1, 0).</summary>
        public static Color yellow
        {
            get { return new Color(1f, 0.921568632f, 0.0156862754f, 1f); }
        }

        public static Color clear
        {
            get { return new Color(0f, 0f, 0f, 0f); }
        }

        /// <summary>Interpolates each channel; t is clamped to 0..1.</summary>
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        /// <summary>
        /// Unity also defines Color + Color, Color - Color and Color * Color; this stub scales only
        /// by a float.
        /// </summary>
        public static Color operator *(Color c, float d)
        {
            return new Color(c.r * d, c.g * d, c.b * d, c.a * d);
        }

        public static Color operator /(Color c, float d)
        {
            return new Color(c.r / d, c.g / d, c.b / d, c.a / d);
        }

        /// <summary>Equal when the channels differ by a squared distance under 1e-10, as in Unity.</summary>
        public static bool operator ==(Color lhs, Color rhs)
        {
            float dr = lhs.r - rhs.r;
            float dg = lhs.g - rhs.g;
            float db = lhs.b - rhs.b;
            float da = lhs.a - rhs.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }

        public static bool operator !=(Color lhs, Color rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            if (!(other is Color))
            {
                return false;
            }

            Color o = (Color)other;
            return this.r.Equals(o.r) && this.g.Equals(o.g) && this.b.Equals(o.b) && this.a.Equals(o.a);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.r, this.g, this.b, this.a);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", this.r, this.g, this.b, this.a);
        }
    }

    [Serializable]
    public struct Color32
    {
        /// <summary>
        /// Internal here, while Unity's Color32 channels are public fields, so code outside this
        /// assembly cannot read them.
        /// </summary>
        [SerializeField] internal byte r;
        [SerializeField] internal byte g;
        [SerializeField] internal byte b;
        [SerializeField] internal byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        /// <summary>Each byte 0..255 becomes a channel 0..1.</summary>
        public static implicit operator Color(Color32 c)
        {
            // Unity also converts implicitly the other way, from Color to Color32; this stub has
            // no such conversion.
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", this.r, this.g, this.b, this.a);
        }
    }
}
