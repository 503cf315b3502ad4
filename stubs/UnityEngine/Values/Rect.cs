// Stand-in for UnityEngine.Rect and Bounds (Unity can't be had here): a 2D rectangle given by its
// corner and size, and an axis-aligned box given by its centre and half size.
namespace UnityEngine
{
    using System;
    using System.Globalization;

    [Serializable]
    public struct Rect
    {
        [SerializeField] private float m_XMin;
        [SerializeField] private float m_YMin;
        [SerializeField] private float m_Width;
        [SerializeField] private float m_Height;

        public Rect(float x, float y, float width, float height)
        {
            this.m_XMin = x;
            this.m_YMin = y;
            this.m_Width = width;
            this.m_Height = height;
        }

        internal float x
        {
            get { return this.m_XMin; }
        }

        internal float y
        {
            get { return this.m_YMin; }
        }

        public float width
        {
            get { return this.m_Width; }
        }

        public float height
        {
            get { return this.m_Height; }
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", this.m_XMin, this.m_YMin, this.m_Width, this.m_Height);
        }
    }

    [Serializable]
    public struct Bounds
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Extents;

        internal Bounds(Vector3 center, Vector3 size)
        {
            this.m_Center = center;
            this.m_Extents = size * 0.5f;
        }

        /// <summary>The full size of the box: twice its extents.</summary>
        public Vector3 size
        {
            get { return this.m_Extents * 2f; }
        }

        public override string ToString()
        {
            return "Center: " + this.m_Center + ", Extents: " + this.m_Extents;
        }
    }
}
