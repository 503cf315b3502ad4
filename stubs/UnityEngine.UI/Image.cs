// Stand-in for UnityEngine.UI.Image (Unity can't be had here): a graphic that shows a sprite,
// keeping its sprite, fill amount and aspect setting; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite spriteValue;
        private float fillAmountValue = 1f;
        private bool preserveAspectValue;

        public Sprite sprite
        {
            get { return this.spriteValue; }
            set
            {
                if (this.spriteValue != value)
                {
                    this.spriteValue = value;
                    this.SetVerticesDirty();
                }
            }
        }

        /// <summary>How much of a filled image shows, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return this.fillAmountValue; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (this.fillAmountValue != clamped)
                {
                    this.fillAmountValue = clamped;
                    this.SetVerticesDirty();
                }
            }
        }

        public bool preserveAspect
        {
            get { return this.preserveAspectValue; }
            set
            {
                if (this.preserveAspectValue != value)
                {
                    this.preserveAspectValue = value;
                    this.SetVerticesDirty();
                }
            }
        }

        /// <summary>
        /// One quad over the rect showing the sprite's part of its texture; with preserveAspect the
        /// quad shrinks about the centre to the sprite's proportions. Without a sprite, the plain
        /// quad of a Graphic.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Sprite shown = this.spriteValue;
            if (shown == null || shown.texture == null)
            {
                base.OnPopulateMesh(vh);
                return;
            }

            Rect area = shown.rect;
            Rect quad = this.rectTransform.rect;
            if (this.preserveAspectValue && area.height > 0f && quad.width > 0f && quad.height > 0f)
            {
                quad = FitToAspect(quad, area.width / area.height);
            }

            float textureWidth = shown.texture.width;
            float textureHeight = shown.texture.height;
            vh.Clear();
            vh.AddQuad(
                quad,
                this.color,
                new Vector2(area.x / textureWidth, area.y / textureHeight),
                new Vector2((area.x + area.width) / textureWidth, (area.y + area.height) / textureHeight));
        }

        /// <summary>The largest rect of that width-to-height ratio centred inside <paramref name="r"/>.</summary>
        private static Rect FitToAspect(Rect r, float ratio)
        {
            if (ratio > r.width / r.height)
            {
                float height = r.width / ratio;
                return new Rect(r.x, r.y + (r.height - height) / 2f, r.width, height);
            }

            float width = r.height * ratio;
            return new Rect(r.x + (r.width - width) / 2f, r.y, width, r.height);
        }
    }
}
