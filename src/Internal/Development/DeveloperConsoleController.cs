/*
 * Opens the developer console after a burst of taps in the top-right corner of the screen. It also
 * holds custom actions that other code adds as console buttons. The times of the last clicksCount
 * taps are kept in a ring buffer; the console opens when every slot is filled and all the stored
 * taps fall within clicksDelays seconds. Scene loads clear both the taps and the custom actions.
 * While the console is open, taps are ignored until CloseConsole.
 */
using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Development
{
	public class DeveloperConsoleController : Singleton<DeveloperConsoleController>
	{
		[HideInInspector]
		public Dictionary<string, UnityAction> customActions = new Dictionary<string, UnityAction>();

		/// <summary>
		/// Ring buffer of tap times. float.MinValue marks an empty slot.
		/// </summary>
		private float[] clickTimes;
		private int currentClickIndex;

		[SerializeField]
		private DeveloperConsole consoleInstance;

		[SerializeField]
		private float activateAreaSize = 0.1f;

		[SerializeField]
		private int clicksCount = 5;

		[SerializeField]
		private float clicksDelays = 2f;

		[SerializeField]
		private int softCurrencyValue = 50;

		private bool isActive;
		/// <summary>
		/// Set in Start, so OnDestroy only removes the scene-load handler if Start actually added
		/// it.
		/// </summary>
		private bool isInitialized;

		private void Awake()
		{
			Destroy(gameObject);
		}

		private void Start()
		{
			HFramework.Scenes.OnLoadScene += ResetOnSceneLoad;
			isInitialized = true;
			clickTimes = new float[clicksCount];
			ResetClicks();
		}

		private void ResetOnSceneLoad(string sceneName)
		{
			ResetClicks();
			customActions.Clear();
		}

		private void ResetClicks()
		{
			currentClickIndex = 0;
			for (int i = 0; i < clickTimes.Length; i++)
			{
				clickTimes[i] = float.MinValue;
			}
		}

		private void Update()
		{
			// While the console is open, taps are not recorded.
			if (isActive)
			{
				return;
			}
			if (CheckClickOrTouch())
			{
				clickTimes[currentClickIndex] = Time.timeSinceLevelLoad;
				// Example with clicksCount 5: index 4 wraps to 0, so the sixth tap overwrites the
				// oldest one.
				currentClickIndex = (currentClickIndex + 1) % clickTimes.Length;
				if (ShouldActivate())
				{
					Activate();
				}
			}
		}

		private bool CheckClickOrTouch()
		{
			// The zone is a square whose side is a fraction of the screen width. Touch y counts up
			// from the bottom, so Screen.height - y is the distance from the top. Example at
			// 1080x1920 with 0.1: the side is 108, so a tap counts only when x ≥ 972 and y ≥ 1812.
			float areaSize = activateAreaSize * Screen.width;
			Vector2? point = ClickOrTouchPoint();
			return point.HasValue && point.Value.x >= Screen.width - areaSize && Screen.height - point.Value.y <= areaSize;
		}

		private Vector2? ClickOrTouchPoint()
		{
			// Only the first touch in its Began phase counts. Mouse input is not read here.
			if (Input.touchCount > 0)
			{
				Touch touch = Input.touches[0];
				if (touch.phase == TouchPhase.Began)
				{
					return touch.position;
				}
			}
			return null;
		}

		private bool ShouldActivate()
		{
			float firstClickTime = float.MaxValue;
			float lastClickTime = float.MinValue;
			for (int i = 0; i < clickTimes.Length; i++)
			{
				float clickTime = clickTimes[i];
				// timeSinceLevelLoad is never negative, so only an empty slot fails this test.
				// Fewer than clicksCount taps never activate the console.
				if (clickTime < 0f)
				{
					return false;
				}
				if (clickTime < firstClickTime)
				{
					firstClickTime = clickTime;
				}
				if (clickTime > lastClickTime)
				{
					lastClickTime = clickTime;
				}
			}
			// Example with times 3.0, 3.4, 3.9, 4.5 and 4.8: the spread is 1.8, which is within
			// the default limit of 2, so the console opens.
			return lastClickTime - firstClickTime <= clicksDelays;
		}

		private void Activate()
		{
			consoleInstance.gameObject.SetActive(true);
			isActive = true;
			// Cleared so that after the console closes, a complete new burst of taps is needed to
			// open it.
			ResetClicks();
		}

		public void AddSoftCurrency()
		{
			HCommon.Shop.TryAddSoftCurrency(softCurrencyValue);
		}

		public void CloseConsole()
		{
			if (!isActive)
			{
				return;
			}
			consoleInstance.gameObject.SetActive(false);
			isActive = false;
		}

		private void OnDestroy()
		{
			if (!GameController.IsQuitting && isInitialized)
			{
				HFramework.Scenes.OnLoadScene -= ResetOnSceneLoad;
			}
		}

		public void ResetButtons()
		{
			consoleInstance.ResetButtons();
		}
	}
}
