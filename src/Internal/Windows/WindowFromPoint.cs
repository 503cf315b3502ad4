/*
 * A window that plays open and close sounds and animates its RectTransform with the serialized
 * duration and show and hide delays; on hide it also turns off interaction on any CanvasGroup and
 * disables any Animator, so the closing window takes no further input.
 */
using H.Common;
using H.Framework.Windows;
using H.Internal.Animations;
using UnityEngine;

namespace H.Internal.Windows
{
	public class WindowFromPoint : Window
	{
		[SerializeField] protected float openAnimationDuration = 0.33f;
		[SerializeField] protected float showDelay = 0.15f;
		[SerializeField] protected float hideDelay = 0.23f;

		protected override void OnShow()
		{
			base.OnShow();
			HCommon.Audio.PlaySFX(SFXType.OpenWindow);
		}

		protected override void OnHide()
		{
			base.OnHide();
			CanvasGroup cg = this.GetComponent<CanvasGroup>();
			if(cg != null)
				cg.interactable = false;
			Animator anim = this.GetComponent<Animator>();
			if(anim != null)
				anim.enabled = false;
			HCommon.Audio.PlaySFX(SFXType.CloseWindow);
		}

		protected override IWindowAnimation GetAnimation()
		{
			return new WindowFromPointAnimation(this.GetComponent<RectTransform>(),
				openAnimationDuration, showDelay, hideDelay);
		}
	}
}
