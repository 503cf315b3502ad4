// Stand-in for UnityEngine.Material and Shader (Unity can't be had here): a material keeps its
// shader and its colour and vector properties by name; nothing is drawn.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Shader : Object
    {
        internal Shader(string name)
        {
            this.name = name;
        }
    }

    public class Material : Object
    {
        /// <summary>
        /// Colours and vectors share one store, as in Unity (a colour can be read back as a vector).
        /// </summary>
        private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Material(Shader shader)
        {
            this.shader = shader;
            this.name = shader != null ? shader.name : string.Empty;
        }

        /// <summary>A copy with the same shader, name and property values.</summary>
        public Material(Material source)
        {
            this.shader = source.shader;
            this.name = source.name;
            this.vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        public Shader shader { get; set; }

        /// <summary>A property never set reads as (0, 0, 0, 0).</summary>
        public Color GetColor(string name)
        {
            Vector4 v = this.GetVector(name);
            return new Color(v.x, v.y, v.z, v.w);
        }

        public void SetColor(string name, Color value)
        {
            this.SetVector(name, new Vector4(value.r, value.g, value.b, value.a));
        }

        public Vector4 GetVector(string name)
        {
            Vector4 value;
            return this.vectors.TryGetValue(name, out value) ? value : new Vector4(0f, 0f, 0f, 0f);
        }

        public void SetVector(string name, Vector4 value)
        {
            this.vectors[name] = value;
        }
    }
}
