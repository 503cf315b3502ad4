// Stand-in for UnityEngine.UI.VertexHelper and UnityEngine.UIVertex (Unity can't be had here): the
// vertices and triangles that a graphic's OnPopulateMesh fills, read back as a triangle stream.
namespace UnityEngine
{
    /// <summary>One vertex of a UI mesh.</summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
        public Vector4 uv0;
    }
}

namespace UnityEngine.UI
{
    using System;
    using System.Collections.Generic;

    public class VertexHelper
    {
        private readonly List<UIVertex> vertices = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        /// <summary>
        /// Replaces the contents of <paramref name="stream"/> with the mesh's triangles, three
        /// vertices each.
        /// </summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int index in this.indices)
            {
                stream.Add(this.vertices[index]);
            }
        }

        internal void Clear()
        {
            this.vertices.Clear();
            this.indices.Clear();
        }

        /// <summary>
        /// Adds the rectangle <paramref name="r"/> as two triangles, its corners mapped to the UV
        /// rectangle from <paramref name="uvMin"/> to <paramref name="uvMax"/>.
        /// </summary>
        internal void AddQuad(Rect r, Color color, Vector2 uvMin, Vector2 uvMax)
        {
            Color32 c = ToColor32(color);
            int first = this.vertices.Count;
            this.AddVertex(r.x, r.y, c, uvMin.x, uvMin.y);
            this.AddVertex(r.x, r.y + r.height, c, uvMin.x, uvMax.y);
            this.AddVertex(r.x + r.width, r.y + r.height, c, uvMax.x, uvMax.y);
            this.AddVertex(r.x + r.width, r.y, c, uvMax.x, uvMin.y);
            this.indices.AddRange(new[] { first, first + 1, first + 2, first + 2, first + 3, first });
        }

        private void AddVertex(float x, float y, Color32 color, float u, float v)
        {
            UIVertex vertex = new UIVertex();
            vertex.position = new Vector3(x, y, 0f);
            vertex.color = color;
            vertex.uv0 = new Vector4(u, v, 0f, 0f);
            this.vertices.Add(vertex);
        }

        private static Color32 ToColor32(Color c)
        {
            return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
        }

        private static byte ToByte(float channel)
        {
            return (byte)Math.Round(Math.Clamp(channel, 0f, 1f) * 255f);
        }
    }
}
