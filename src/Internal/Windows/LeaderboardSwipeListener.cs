/*
 * Turns horizontal mouse or touch drags into either a drag of the leaderboards window or a swipe
 * to the next or previous leaderboard. Update watches the primary button: a press records the
 * start X, holding calls ProcessHoldDown, and release calls EndProcess. ProcessHoldDown compares
 * the drag distance against thresholds set as fractions of screen width. Input is blocked during
 * the starting delay and again after a swipe fires or the window hides. Unblocked releases tween
 * the window back to the origin.
 */
using System.Collections;
using DG.Tweening;
using H.Common;
using H.Framework;
using JetBrains.Annotations;
using UnityEngine;

namespace H.Internal.Windows
{
	public class LeaderboardSwipeListener : MonoBehaviour
	{
		[SerializeField]
		private float startingDelay;

		[SerializeField]
		private float minWidthPercentToSwipe;

		private float minValueToSwipe;

		[SerializeField]
		private float minWidthPercentToMove;

		private float minValueToMove;

		[SerializeField]
		private float backTime = 0.1f;

		private WindowLeaderboards windowLeaderboards;

		private RectTransform windowTransform;

		private bool isBlocked;
		private bool isHoldDown;

		private float startingXPosition;

		private void Start()
		{
			windowLeaderboards = HFramework.Windows.GetWindow<WindowLeaderboards>();

			if (windowLeaderboards == null)
			{
				Destroy(this);

				return;
			}

			windowTransform = windowLeaderboards.GetComponent<RectTransform>();
			windowLeaderboards.OnWindowHide += BlockInput;

			// Thresholds scale with screen width: 0.3 on a 1080-pixel-wide screen gives 324
			// pixels.
			minValueToSwipe = minWidthPercentToSwipe * Screen.width;
			minValueToMove = minWidthPercentToMove * Screen.width;

			if (startingDelay > 0)
			{
				isBlocked = true;
				StartCoroutine(UnblockAfterDelay(startingDelay));
			}
		}

		private IEnumerator UnblockAfterDelay(float delay)
		{
			yield return new WaitForSecondsRealtime(delay);
			isBlocked = false;
		}

		private void Update()
		{
			if (!isBlocked)
			{
				if (Input.GetMouseButton(0))
				{
					if (!isHoldDown)
					{
						StartProcess();
					}
				}
				else if (isHoldDown)
				{
					EndProcess();
				}

				if (isHoldDown)
				{
					ProcessHoldDown();
				}
			}
		}

		public void StartProcess()
		{
			if (isBlocked)
			{
				return;
			}

			isHoldDown = true;
			startingXPosition = Input.mousePosition.x;
		}

		public void EndProcess()
		{
			isHoldDown = false;

			// While blocked, the return tween is skipped, so a swiped window stays where it is
			// during the swap.
			if (isBlocked)
			{
				return;
			}

			windowTransform.DOAnchorPos(Vector2.zero, backTime);
		}

		private void ProcessHoldDown()
		{
			float moveValue = Input.mousePosition.x - startingXPosition;
			float absMove = Mathf.Abs(moveValue);

			if (absMove >= minValueToSwipe)
			{
				// Blocking first stops further drags while the window is swapped.
				BlockInput();

				// A drag to the right uses the child NextLeaderboardButton, and a drag to the left
				// uses PreviousLeaderboardButton.
				if (moveValue > 0)
				{
					NextLeaderboardButton button = GetComponentInChildren<NextLeaderboardButton>();

					if (button != null)
					{
						button.Swipe(windowLeaderboards);
					}
				}
				else
				{
					PreviousLeaderboardButton button = GetComponentInChildren<PreviousLeaderboardButton>();

					if (button != null)
					{
						button.Swipe(windowLeaderboards);
					}
				}
			}
			else if (absMove > minValueToMove)
			{
				// Subtracts the dead zone so the window follows without a jump: with
				// minValueToMove 50, a drag of +120 gives 70 and a drag of -120 gives -70.
				float offset = moveValue > 0 ? moveValue - minValueToMove : moveValue + minValueToMove;

				windowTransform.anchoredPosition = new Vector2(offset, 0);
			}
		}

		private void BlockInput()
		{
			isBlocked = true;
			EndProcess();
		}

		private void OnDestroy()
		{
			if (GameController.IsQuitting)
			{
				return;
			}

			if (windowLeaderboards != null)
			{
				// Removes the hide-event handler added in Start, if the window was found.
				windowLeaderboards.OnWindowHide -= BlockInput;
			}
		}
	}
}
