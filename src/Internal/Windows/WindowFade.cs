/*
 * A window whose show and hide animation fades its required CanvasGroup over the serialized
 * animationTime, through a WindowFadeAnimation.
 */
using H.Framework.Windows;
using UnityEngine;
using H.Internal.Animations;

namespace H.Internal.Windows
{
	[RequireComponent(typeof(CanvasGroup))]
	public class WindowFade : Window
	{
		[SerializeField] float animationTime;

		protected override IWindowAnimation GetAnimation()
		{
			CanvasGroup canvasGroup = GetComponent<CanvasGroup>();
			return new WindowFadeAnimation(canvasGroup, animationTime);
		}
	}
}
