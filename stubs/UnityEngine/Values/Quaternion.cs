// Stand-in for UnityEngine.Quaternion (Unity can't be had here): unit quaternions for rotations,
// built from Euler angles in Unity's order (z, then x, then y, in degrees) and combined or
// applied to vectors as in Unity.
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Quaternion
    {
        /// <summary>
        /// Internal here; Unity's x, y, z and w are public fields, and its four-float constructor
        /// is public too.
        /// </summary>
        [SerializeField] internal float x;
        [SerializeField] internal float y;
        [SerializeField] internal float z;
        [SerializeField] internal float w;

        internal Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        /// <summary>The rotation as Euler angles in degrees, each in [0, 360).</summary>
        internal Vector3 eulerAngles
        {
            // Unity's eulerAngles is public and also has a setter; here it is internal and
            // read-only.
            get
            {
                // Rows and columns of the rotation matrix R = Ry * Rx * Rz that the angles need.
                float m02 = 2f * (this.x * this.z + this.w * this.y);
                float m22 = 1f - 2f * (this.x * this.x + this.y * this.y);
                float m12 = 2f * (this.y * this.z - this.w * this.x);
                float m10 = 2f * (this.x * this.y + this.w * this.z);
                float m11 = 1f - 2f * (this.x * this.x + this.z * this.z);
                float m00 = 1f - 2f * (this.y * this.y + this.z * this.z);
                float m20 = 2f * (this.x * this.z - this.w * this.y);

                float sinX = Math.Clamp(-m12, -1f, 1f);
                float ax = MathF.Asin(sinX);
                float ay;
                float az;
                if (MathF.Abs(sinX) < 0.9999f)
                {
                    ay = MathF.Atan2(m02, m22);
                    az = MathF.Atan2(m10, m11);
                }
                else
                {
                    // Gimbal lock: z is folded into y.
                    ay = MathF.Atan2(-m20, m00);
                    az = 0f;
                }

                return new Vector3(ToDegrees360(ax), ToDegrees360(ay), ToDegrees360(az));
            }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            float hx = x * Mathf.Deg2Rad * 0.5f;
            float hy = y * Mathf.Deg2Rad * 0.5f;
            float hz = z * Mathf.Deg2Rad * 0.5f;
            Quaternion qx = new Quaternion(MathF.Sin(hx), 0f, 0f, MathF.Cos(hx));
            Quaternion qy = new Quaternion(0f, MathF.Sin(hy), 0f, MathF.Cos(hy));
            Quaternion qz = new Quaternion(0f, 0f, MathF.Sin(hz), MathF.Cos(hz));
            return qy * qx * qz;
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        /// <summary>
        /// Public in Unity; internal here.
        /// </summary>
        internal static Quaternion Inverse(Quaternion q)
        {
            float norm = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (norm == 0f)
            {
                return q;
            }

            return new Quaternion(-q.x / norm, -q.y / norm, -q.z / norm, q.w / norm);
        }

        /// <summary>The rotation rhs followed by lhs.</summary>
        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion(
                lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        /// <summary>Rotates the point.</summary>
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
            Vector3 t = Vector3.Cross(axis, point) * 2f;
            return point + t * rotation.w + Vector3.Cross(axis, t);
        }

        private static float ToDegrees360(float radians)
        {
            float degrees = radians * Mathf.Rad2Deg % 360f;
            if (degrees < 0f)
            {
                degrees += 360f;
            }

            // Also turns -0 into 0.
            return degrees >= 360f || degrees == 0f ? 0f : degrees;
        }

        /// <summary>
        /// Unity also defines == and != for quaternions, true when their dot product is close to 1;
        /// this stub has neither, so only this exact Equals compares them.
        /// </summary>
        public override bool Equals(object other)
        {
            if (!(other is Quaternion))
            {
                return false;
            }

            Quaternion o = (Quaternion)other;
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
