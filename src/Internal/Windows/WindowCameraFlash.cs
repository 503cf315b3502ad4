/*
 * A window that flashes its Image on show: alpha snaps to zero, fades up over fadeInDuration and
 * down over fadeOutDuration, then the window hides itself.
 */
using System.Collections;
using H.Framework.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
	[RequireComponent(typeof(Image))]
	public class WindowCameraFlash : Window
	{
		[SerializeField] private float fadeInDuration = 0.1f;
		[SerializeField] private float fadeOutDuration = 1f;

		private Image mImage;
		
		void Awake()
		{
			mImage = GetComponent<Image>();
		}

		protected override void OnShow()
		{
			StartCoroutine(AnimateCor());
		}

		IEnumerator AnimateCor()
		{
			mImage.CrossFadeAlpha(0,0,true);
			mImage.CrossFadeAlpha(1,fadeInDuration, true);
			// Realtime waits match the unscaled-time fades, so the flash finishes even when
			// timeScale is zero.
			yield return new WaitForSecondsRealtime(fadeInDuration);
			mImage.CrossFadeAlpha(0,fadeOutDuration, true);
			yield return new WaitForSecondsRealtime(fadeOutDuration);
			Hide();
		}
	}
}
