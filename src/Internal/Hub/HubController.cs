/*
 * Initialises DOTween when the hub starts. After sign-in completes, it subscribes a handler to
 * scene loads. The delegate is kept so that OnDestroy removes the same sign-in handler it added,
 * and the flag limits scene-load removal to when that handler was added.
 */
using H.Common;
using H.Framework;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace H.Internal.Hub
{
	public class HubController : MonoBehaviour
	{
		private bool loadingActionIsSet;
		private UnityAction signInAction;

		private void Start()
		{
			DG.Tweening.DOTween.Init();
			signInAction = delegate
			{
				loadingActionIsSet = true;
				HFramework.Scenes.OnSceneLoaded += PrepareWalletSave;
			};
			HCommon.App.OnSignInCompleted += signInAction;
		}

		private void PrepareWalletSave(string sceneName)
		{
		}

		private void OnDestroy()
		{
			HCommon.App.OnSignInCompleted -= signInAction;
			if (!GameController.IsQuitting && loadingActionIsSet)
			{
				HFramework.Scenes.OnSceneLoaded -= PrepareWalletSave;
			}
		}
	}
}
