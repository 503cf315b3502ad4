// Stands in for TextMesh Pro's TextMeshPro component (3D text) and TextAlignmentOptions, as far
// as src/TMPro/Examples/Benchmark03.cs uses them; it keeps its state and draws nothing.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center,
    }

    public class TextMeshPro : Component
    {
        public TextAlignmentOptions alignment { get; set; }

        public float fontSize { get; set; } = 36f;

        public string text { get; set; } = string.Empty;

        public Color color { get; set; } = Color.white;
    }
}
