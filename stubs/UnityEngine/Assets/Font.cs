// Stand-in for UnityEngine.Font, TextMesh and TextAnchor (Unity can't be had here): a font is a
// named asset with the material its glyphs would be drawn with; a text mesh keeps its text and
// style and draws nothing.
namespace UnityEngine
{
    public class Font : Object
    {
        private Material fontMaterial;

        internal Font(string name)
        {
            this.name = name;
        }

        /// <summary>Made on first use, like a dynamic font's material.</summary>
        public Material material
        {
            get
            {
                if (this.fontMaterial == null)
                {
                    this.fontMaterial = new Material(new Shader("GUI/Text Shader"));
                    this.fontMaterial.name = "Font Material";
                }

                return this.fontMaterial;
            }
        }
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        MiddleCenter = 4
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;

        public Font font { get; set; }

        public int fontSize { get; set; }

        public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;

        public Color color { get; set; } = Color.white;
    }
}
