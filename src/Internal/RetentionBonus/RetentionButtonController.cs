/*
 * Switches a button between a brush (customization) look and a gift look, with a countdown text
 * until the next retention gift. On Start, and on each countdown-start event from the retention
 * bonus service, it reads the seconds left. If the gift is due, it sets the animator's gift bool
 * and swap trigger; otherwise it updates the text once per real-time second until time runs out.
 * SwapButton, called by name, applies icons, timer visibility and color for the current state.
 * After the last item is received, it unsubscribes and forces the brush look for good.
 */
using System;
using System.Collections;
using H.Common;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace H.Internal.RetentionBonus
{
	public class RetentionButtonController : MonoBehaviour
	{
		private const string TRIGGER_SWAP_BUTTONS = "swapButton";
		private const string BOOL_IS_GIFT_ACTIVATE = "isGiftActivate";

		[SerializeField]
		private GameObject retentionTimer;

		[SerializeField]
		private GameObject customizationButton;

		[SerializeField]
		private Image customizationImage;

		[SerializeField]
		private GameObject brushIcon;

		[SerializeField]
		private Animator buttonAnimator;

		[SerializeField]
		private GameObject giftIcon;


		private int secondsLeftToGift;
		private Text   retentionText;

		/// <summary>
		/// Set once the last item is received; it makes SwapButton always show the brush view.
		/// </summary>
		private bool forceDisable;

		[UsedImplicitly]
		public void SwapButton()
		{
			if (forceDisable)
			{
				brushIcon.SetActive(true);
				giftIcon.SetActive(false);
				customizationImage.color = HCommon.Config.GetGameConfig().BaseColor;
				retentionTimer.SetActive(false);
			}
			else
			{
				// Zero or negative seconds left means a gift is waiting: the gift icon and
				// retention color show and the timer hides.
				bool isGift = HCommon.RetentionBonus.GetTimeLeftToGift() <= 0;
				brushIcon.SetActive(!isGift);
				giftIcon.SetActive(isGift);
				retentionTimer.SetActive(!isGift);
				customizationImage.color = isGift
					? HCommon.Config.GetGameConfig().RetentionBonusColor
					: HCommon.Config.GetGameConfig().BaseColor;
			}
		}

		private void Awake()
		{
			if (!HCommon.RetentionBonus.IsRetentionEnabled())
			{
				// Destroy(this) removes only this component, and the button object stays; the
				// return skips the event subscriptions.
				Destroy(this);
				return;
			}

			retentionTimer.SetActive(true);
			retentionText = retentionTimer.GetComponentInChildren<Text>();
			HCommon.RetentionBonus.OnNewCountdownStart += OnNewCountdown;
			HCommon.RetentionBonus.OnLastItemRecieved += OnLastItemRecieved;
		}

		private void OnLastItemRecieved()
		{
			HCommon.RetentionBonus.OnNewCountdownStart -= OnNewCountdown;
			HCommon.RetentionBonus.OnLastItemRecieved -= OnLastItemRecieved;
			SetDefaultButtonView();
		}

		private void SetDefaultButtonView()
		{
			forceDisable = true;
			buttonAnimator.SetBool(BOOL_IS_GIFT_ACTIVATE, false);
		}

		private void OnNewCountdown()
		{
			buttonAnimator.SetTrigger(TRIGGER_SWAP_BUTTONS);
			buttonAnimator.SetBool(BOOL_IS_GIFT_ACTIVATE, false);
			BeginTimerCountdown();
		}

		private void Start()
		{
			if (HCommon.RetentionBonus.IsRetentionEnabled())
			{
				BeginTimerCountdown();
			}
		}

		private void BeginTimerCountdown()
		{
			secondsLeftToGift = HCommon.RetentionBonus.GetTimeLeftToGift();

			if (secondsLeftToGift <= 0)
			{
				ActivateRetentionGift();
			}
			else
			{
				UpdateTimer(secondsLeftToGift);
				StartCoroutine(StartRetentionCountdown());
			}
		}

		private IEnumerator StartRetentionCountdown()
		{
			// Re-reads the service each second rather than counting down locally, so the text
			// follows the service's clock.
			int timer = HCommon.RetentionBonus.GetTimeLeftToGift();

			while (timer > 0)
			{
				yield return new WaitForSecondsRealtime(1);
				timer = HCommon.RetentionBonus.GetTimeLeftToGift();
				UpdateTimer(timer);
			}

			ActivateRetentionGift();
		}

		private void ActivateRetentionGift()
		{
			buttonAnimator.SetBool(BOOL_IS_GIFT_ACTIVATE, true);
			buttonAnimator.SetTrigger(TRIGGER_SWAP_BUTTONS);
		}

		private void UpdateTimer(int time)
		{
			// TimeSpan formatting turns 3725 seconds into "01:02:05".
			retentionText.text = TimeSpan.FromSeconds(time).ToString();
		}

		private void OnDestroy()
		{
			if (GameController.IsQuitting)
			{
				// Unsubscribing is skipped while the application is quitting.
				return;
			}

			HCommon.RetentionBonus.OnNewCountdownStart -= OnNewCountdown;
			HCommon.RetentionBonus.OnLastItemRecieved -= OnLastItemRecieved;
		}
	}
}
