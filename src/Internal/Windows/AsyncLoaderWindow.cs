/*
 * A window that stays invisible for its first frame, then shows and hides itself after hideAfter
 * real seconds, or earlier when the application loses focus.
 */
using H.Framework.Windows;
using System.Collections;
using UnityEngine;

namespace H.Internal.Windows
{
	public class AsyncLoaderWindow : Window
	{
		[SerializeField]
		private float hideAfter = 3f;

		[SerializeField]
		private bool hideOnFocusLost = true;

		protected override void OnShow()
		{
			base.OnShow();
			StartCoroutine(ShowInNextFrame());
		}

		private IEnumerator ShowInNextFrame()
		{
			CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
			// Alpha 0 keeps the window invisible until the next frame, when alpha becomes 1.
			canvasGroup.alpha = 0;
			yield return null;
			canvasGroup.alpha = 1;
			yield return new WaitForSecondsRealtime(hideAfter);
			Hide();
		}

		private void OnApplicationFocus(bool focus)
		{
			if (hideOnFocusLost && !focus)
			{
				Hide();
			}
		}
	}
}
