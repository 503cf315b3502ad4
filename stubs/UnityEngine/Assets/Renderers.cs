// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (Unity can't be had here):
// they keep whether they are enabled, their material, sprite and colour, and draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material shared;
        private bool ownsInstance;

        /// <summary>A renderer's own switch; Renderer is not a Behaviour.</summary>
        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return this.shared; }
            set
            {
                this.shared = value;
                this.ownsInstance = false;
            }
        }

        /// <summary>
        /// As in Unity, the first read makes a copy of the shared material for this renderer alone
        /// and uses it from then on.
        /// </summary>
        internal Material material
        {
            get
            {
                if (!this.ownsInstance && this.shared != null)
                {
                    this.shared = new Material(this.shared);
                    this.shared.name = this.shared.name + " (Instance)";
                    this.ownsInstance = true;
                }

                return this.shared;
            }
            set
            {
                this.shared = value;
                this.ownsInstance = value != null;
            }
        }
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
