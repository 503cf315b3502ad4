// Stand-in for UnityEngine.Vector4 (Unity can't be had here): four mutable floats, as used for
// shader parameters, scaled by a float.
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Vector4
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Vector4(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// Unity also accepts Vector4 * float and defines +, - and an approximate ==; this stub has
        /// only float * Vector4.
        /// </summary>
        public static Vector4 operator *(float d, Vector4 a)
        {
            return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d);
        }

        public override bool Equals(object other)
        {
            if (!(other is Vector4))
            {
                return false;
            }

            Vector4 o = (Vector4)other;
            return this.x.Equals(o.x) && this.y.Equals(o.y) && this.z.Equals(o.z) && this.w.Equals(o.w);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(this.x, this.y, this.z, this.w);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", this.x, this.y, this.z, this.w);
        }
    }
}
