// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (Unity can't be had here):
// they keep whether they are enabled, their material, sprite and colour, and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        /// <summary>A renderer's own switch; Renderer is not a Behaviour.</summary>
        public bool enabled { get; set; } = true;

        public Material sharedMaterial { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }
}
