/*
 * Shows a canvas group by fading its alpha to 1 over showDuration. It can trigger a slide-in, set
 * an idle shake bool, and report true to onButtonStatusChanged.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Windows.Animations
{
	public class FadeInOutCanvasGroup : MonoBehaviour
	{
		private const string SLIDE_IN_TRIGGER = "slideInAnim";
		private const string IDLE_SHAKE_BOOL  = "idleShakeEnabled";

		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private float showDuration;

		public UnityAction<bool> onButtonStatusChanged;

		public void ShowGroup(bool slideInAnim, bool idleAnimation)
		{
			if (slideInAnim)
			{
				animator.SetTrigger(SLIDE_IN_TRIGGER);
			}

			// DOFade starts a tween and returns immediately, so the callback below fires when the
			// fade begins.
			canvasGroup.DOFade(1, showDuration);

			animator.SetBool(IDLE_SHAKE_BOOL, idleAnimation);

			onButtonStatusChanged?.Invoke(true);
		}
	}
}
