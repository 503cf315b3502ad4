// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity can't be had here): colour,
// material, raycast target and the alpha cross-fade of the canvas renderer, kept as state; the
// mesh is rebuilt from the RectTransform at the end of a frame in which the graphic changed, as
// Unity's canvas does, so OnPopulateMesh overrides run. Nothing is drawn.
namespace UnityEngine.UI
{
    using System.Collections;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        /// <summary>The material of graphics that have none of their own, shared by all.</summary>
        private static Material sharedDefaultMaterial;

        private Color colorValue = Color.white;
        private Material materialValue;
        private bool raycastTargetValue = true;

        /// <summary>
        /// The alpha of the canvas renderer, which multiplies the colour when drawn; CrossFadeAlpha
        /// moves it and leaves <see cref="color"/> alone, as in Unity.
        /// </summary>
        internal float rendererAlpha = 1f;

        /// <summary>Counts the fades started; a running fade stops once a newer one has begun.</summary>
        private int fadeCount;

        /// <summary>A rebuild is waiting for the end of the frame.</summary>
        private bool rebuildPending;

        static Graphic()
        {
            Engine.Resetting += () => sharedDefaultMaterial = null;
        }

        public Color color
        {
            get { return this.colorValue; }
            set
            {
                if (this.colorValue != value)
                {
                    this.colorValue = value;
                    this.SetVerticesDirty();
                }
            }
        }

        /// <summary>Its own material, else the UI default that all graphics share.</summary>
        public Material material
        {
            get
            {
                if (this.materialValue != null)
                {
                    return this.materialValue;
                }

                if (sharedDefaultMaterial == null)
                {
                    sharedDefaultMaterial = new Material(new Shader("UI/Default"));
                }

                return sharedDefaultMaterial;
            }
            set { this.materialValue = value; }
        }

        public bool raycastTarget
        {
            get { return this.raycastTargetValue; }
            set { this.raycastTargetValue = value; }
        }

        public RectTransform rectTransform
        {
            get { return this.transform as RectTransform; }
        }

        /// <summary>
        /// Fades the renderer's alpha to <paramref name="alpha"/> over <paramref name="duration"/>
        /// seconds of scaled or unscaled time; a new fade replaces a running one. On an inactive
        /// object, which can run no coroutine, the alpha is set at once.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            int fade = ++this.fadeCount;
            if (this.rendererAlpha == alpha)
            {
                return;
            }

            if (!this.gameObject.activeInHierarchy || this.gameObject.isAsset)
            {
                this.rendererAlpha = alpha;
                return;
            }

            this.StartCoroutine(this.FadeAlpha(fade, this.rendererAlpha, alpha, duration, ignoreTimeScale));
        }

        private IEnumerator FadeAlpha(int fade, float from, float to, float duration, bool ignoreTimeScale)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                this.rendererAlpha = Mathf.Lerp(from, to, Mathf.Clamp01(elapsed / duration));
                yield return null;
                if (fade != this.fadeCount)
                {
                    yield break;
                }
            }

            this.rendererAlpha = to;
        }

        /// <summary>Fills the mesh with one quad over the rect, in the graphic's colour.</summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = this.rectTransform.rect;
            vh.AddQuad(r, this.colorValue, new Vector2(0f, 0f), new Vector2(1f, 1f));
        }

        /// <summary>
        /// A graphic that comes on is rebuilt; a rebuild that deactivation stopped is forgotten.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            this.rebuildPending = false;
            this.SetVerticesDirty();
        }

        /// <summary>Asks for the mesh to be rebuilt at the end of this frame.</summary>
        internal void SetVerticesDirty()
        {
            if (!this.rebuildPending && this.IsActive())
            {
                this.rebuildPending = true;
                this.StartCoroutine(this.RebuildAtEndOfFrame());
            }
        }

        private IEnumerator RebuildAtEndOfFrame()
        {
            yield return new WaitForEndOfFrame();
            this.rebuildPending = false;
            if (this.IsActive())
            {
                this.OnPopulateMesh(new VertexHelper());
            }
        }
    }

    /// <summary>A graphic that a mask can clip; masks are not drawn here, so it adds nothing.</summary>
    public abstract class MaskableGraphic : Graphic
    {
    }
}
