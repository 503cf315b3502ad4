// Stand-in for UnityEngine.UI.ScrollRect (Unity can't be had here): a scroll view's content and
// viewport; setting the vertical normalized position moves the content within the view, 1 being
// the top and 0 the bottom. There is no dragging.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        private RectTransform contentValue;
        private RectTransform viewportValue;

        public RectTransform content
        {
            get { return this.contentValue; }
            set { this.contentValue = value; }
        }

        /// <summary>The visible area; when null, the scroll view's own rect.</summary>
        public RectTransform viewport
        {
            get { return this.viewportValue; }
            set { this.viewportValue = value; }
        }

        /// <summary>
        /// Where the view is along the content's scrollable height: 1 shows its top, 0 its bottom.
        /// Content shorter than the view counts as being the view's height. Setting moves the
        /// content only by more than 0.01, so a NaN value moves nothing.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get
            {
                float viewHeight;
                float contentHeight;
                float contentBottom = this.ContentBottomInView(out viewHeight, out contentHeight);
                float hidden = contentHeight - viewHeight;
                float viewBottom = -viewHeight / 2f;
                if (hidden <= 0.0001f)
                {
                    return viewBottom > contentBottom ? 1f : 0f;
                }

                return (viewBottom - contentBottom) / hidden;
            }

            set
            {
                float viewHeight;
                float contentHeight;
                float contentBottom = this.ContentBottomInView(out viewHeight, out contentHeight);
                float hidden = contentHeight - viewHeight;
                float wantedBottom = -viewHeight / 2f - value * hidden;
                float move = wantedBottom - contentBottom;
                if (Math.Abs(move) > 0.01f)
                {
                    Vector2 position = this.contentValue.anchoredPosition;
                    this.contentValue.anchoredPosition = new Vector2(position.x, position.y + move);
                }
            }
        }

        /// <summary>
        /// The bottom edge of the content in the view's space (rects are centred on their
        /// position), with the view's height and the content's, at least the view's.
        /// </summary>
        private float ContentBottomInView(out float viewHeight, out float contentHeight)
        {
            RectTransform view = this.viewportValue != null ? this.viewportValue : (RectTransform)this.transform;
            viewHeight = view.rect.height;
            contentHeight = Math.Max(this.contentValue.rect.height, viewHeight);
            float scale = view.lossyScale.y != 0f ? view.lossyScale.y : 1f;
            float contentCentre = (this.contentValue.position.y - view.position.y) / scale;
            return contentCentre - contentHeight / 2f;
        }
    }
}
