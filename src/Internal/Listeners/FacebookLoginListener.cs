/*
 * Reacts to a completed Facebook login in two ways: it grants the configured soft-currency bonus
 * when the event's flag asks for a reward, and it marks the saved player profile as signed in.
 * Both handlers are added in Awake to the same event and are removed in OnDestroy unless the game
 * is quitting.
 */
using H.Common;
using H.Common.Utils;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Listeners
{
	public class FacebookLoginListener : Singleton<FacebookLoginListener>
	{
		private void Awake()
		{
			HCommon.Social.OnLogInFBCompleted += ClaimReward;
			HCommon.Social.OnLogInFBCompleted += SetSignIn;
		}

		private void ClaimReward(bool shouldClaimReward)
		{
			if (!shouldClaimReward)
			{
				return;
			}
			GameEconomyConfig economyConfig = HCommon.Config.GetGameConfig().EconomyConfig;
			// A bonus of zero or less grants nothing.
			if (economyConfig.FacebookLoginCurrencyBonus > 0)
			{
				HCommon.Shop.TryAddSoftCurrency(economyConfig.FacebookLoginCurrencyBonus);
			}
		}

		private void SetSignIn(bool isFirstTimeLogin)
		{
			PlayerProfileSave profile = HCommon.Save.GetProfile();
			profile.IsSignedIn = true;
			HCommon.Save.SaveProfile(profile, false);
		}

		private void OnDestroy()
		{
			if (!GameController.IsQuitting)
			{
				HCommon.Social.OnLogInFBCompleted -= ClaimReward;
				HCommon.Social.OnLogInFBCompleted -= SetSignIn;
			}
		}
	}
}
