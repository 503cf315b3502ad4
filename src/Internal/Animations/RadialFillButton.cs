/*
 * Fills a radial image while the pointer is held, tweening toward full over the normal duration,
 * and empties it on release over the quick duration.
 */
namespace H.Internal.Animations
{
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;


    public class RadialFillButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private Image radialImage;
        [SerializeField] private float normalFillDuration;
        [SerializeField] private float quickFillDuration;
        /// <summary>
        /// Stops a second press from restarting the fill before a release.
        /// </summary>
        private bool isFilled = false;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!this.isFilled)
            {
                SetFillAmount(1, this.normalFillDuration);
                this.isFilled = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            SetFillAmount(0, this.quickFillDuration);
            this.isFilled = false;
        }

        /// <summary>
        /// Kills any tween on the image first, so a new fill or drain replaces the running one and
        /// starts from the current fill amount.
        /// </summary>
        private void SetFillAmount(float amount, float duration)
        {
            DOTween.Kill(this.radialImage);
            this.radialImage.DOFillAmount(amount, duration);
        }
    }
}
