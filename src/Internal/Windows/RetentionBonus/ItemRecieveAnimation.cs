/*
 * Shows a received item's sprite, then removes itself. StartAnimation activates the content and
 * starts a real-time wait. After the wait, the content fades out over one second, the stored
 * callback runs once, and the whole GameObject is destroyed.
 */
using System.Collections;
using DG.Tweening;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using DG.Tweening.Core;

namespace H.Internal.Windows.RetentionBonus
{
    public class ItemRecieveAnimation : MonoBehaviour
    {
        [SerializeField] private Image recievedItem;
        [SerializeField] private float hideTimer;

        [SerializeField] private CanvasGroup animationContent;

        private UnityAction onAnimEnd;

        public void StartAnimation(Sprite giftSprite, UnityAction onAnimationEnd)
        {
            recievedItem.sprite = giftSprite;
            animationContent.gameObject.SetActive(true);

            // WaitForSecondsRealtime ignores Time.timeScale, so the delay still elapses while the
            // game is paused or slowed.
            StartCoroutine(HideAfter(hideTimer));
            onAnimEnd = onAnimationEnd;
        }

        private IEnumerator HideAfter(float timer)
        {
            yield return new WaitForSecondsRealtime(timer);
            animationContent.DOFade(0, 1f).OnComplete(OnAnimationEnd);
        }

        /// <summary>
        /// The callback is cleared after it runs, and the object is then destroyed, so each
        /// instance ends only once.
        /// </summary>
        private void OnAnimationEnd()
        {
            onAnimEnd?.Invoke();
            onAnimEnd = null;
            Destroy(gameObject);
        }
    }
}
