// Stand-in for UnityEngine.Vector2 (Unity can't be had here): a 2D vector with the members the
// game uses and its implicit conversions to and from Vector3 (z dropped, or 0).
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0f, 0f); }
        }

        /// <summary>
        /// Public in Unity, as is sqrMagnitude; internal here.
        /// </summary>
        internal static Vector2 one
        {
            get { return new Vector2(1f, 1f); }
        }

        public float magnitude
        {
            get { return MathF.Sqrt(this.sqrMagnitude); }
        }

        internal float sqrMagnitude
        {
            get { return this.x * this.x + this.y * this.y; }
        }

        /// <summary>The vector scaled to length 1; a vector too short to scale gives zero.</summary>
        public Vector2 normalized
        {
            get
            {
                float length = this.magnitude;
                return length > 1e-5f ? new Vector2(this.x / length, this.y / length) : zero;
            }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y).magnitude;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0f);
        }

        /// <summary>
        /// Unity also defines - and an approximate == and != for Vector2; this stub does not, so
        /// equality is only the exact comparison below.
        /// </summary>
        public override bool Equals(object other)
        {
            if (!(other is Vector2))
            {
                return false;
            }

            Vector2 o = (Vector2)other;
            return this.x.Equals(o.x) && this.y.Equals(o.y);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.x, this.y);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", this.x, this.y);
        }
    }
}
