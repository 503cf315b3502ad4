/*
 * Chooses a game to promote from the cross-promo config, fetches its icon and its result-button
 * sprites through the cached sprite controller, and exposes them to the UI along with the config's
 * animation and colour flags. Start configures once and then listens for config fetches, so a
 * later successful fetch can pick a game again. When the configured promoted game is the running
 * game itself, a random backfill entry is used instead. Fetch callbacks compare their URL with the
 * current promoted game's URL, so a result that belongs to a replaced game is dropped. GetPromoUrl
 * and GetPromoGame pick a game on demand if none has been set yet.
 */
using System;
using H.Common;
using H.Common.Utils;
using H.Framework.Config;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace H.Framework.CrossPromo
{
	public class CrossPromoModule : MonoBehaviour
	{
		[Serializable]
		public struct ResultPromoData
		{
			public Sprite buttonUpSprite;
			public Sprite buttonDownSprite;
			public string url;

			/// <summary>
			/// True only when the URL is non-empty and both sprites are assigned. The sprites
			/// arrive asynchronously, so this stays false until both result fetches have completed.
			/// </summary>
			public bool IsSetup()
			{
				return !string.IsNullOrEmpty(url) && buttonDownSprite != null && buttonUpSprite != null;
			}
		}

		private PromoGame promoGame;

		private Sprite promoImage;

		private ResultPromoData resultPromo;

		public UnityAction<Sprite> OnPromoImageFetched { get; set; }

		public bool IsConfigured { get; private set; }

		public bool IsImageFetched { get; private set; }

		/// <summary>
		/// Assigning a game is the only place IsConfigured becomes true. No shown code sets it back
		/// to false.
		/// </summary>
		private PromoGame PromotedGame
		{
			get
			{
				return promoGame;
			}
			set
			{
				promoGame = value;
				IsConfigured = true;
			}
		}

		/// <summary>
		/// Assigning the sprite also flips IsImageFetched, which GetPromoImage reads.
		/// </summary>
		private Sprite PromoImage
		{
			get
			{
				return promoImage;
			}
			set
			{
				promoImage = value;
				IsImageFetched = true;
			}
		}

		public ResultPromoData ResultPromo
		{
			get
			{
				return resultPromo;
			}
		}

		/// <summary>
		/// Looked up again on every access, so the flag getters below always read the most recently
		/// fetched config.
		/// </summary>
		private static CrossPromoConfig CrossPromoConfig
		{
			get
			{
				return HFramework.Config.GetConfig<CrossPromoConfig>();
			}
		}

		private void Start()
		{
			TryConfigure();
			// Subscribes after the first attempt, so a config that is already loaded is used at
			// once and later fetches reconfigure.
			HFramework.Config.OnConfigFetched += OnConfigFetched;
		}

		private void OnDestroy()
		{
			// Skipped while quitting, so the config module is not touched during shutdown.
			if (!GameController.IsQuitting)
			{
				HFramework.Config.OnConfigFetched -= OnConfigFetched;
			}
		}

		private void OnConfigFetched(bool fetched)
		{
			// A failed fetch leaves the current promoted game and its sprites unchanged.
			if (fetched)
			{
				TryConfigure();
			}
		}

		private void TryConfigure()
		{
			if (CrossPromoConfig.IsCrossPromoEnabled)
			{
				GetPromoFromConfig(CrossPromoConfig);
			}
		}

		/// <summary>
		/// Example: the config promotes game A, the running game is A, and the backfill list is [B,
		/// C]. Random.Range(0, 2) with int arguments excludes the maximum, so it returns 0 or 1 and
		/// B or C is chosen. Backfill entries are not compared with the current game name.
		/// </summary>
		private void GetPromoFromConfig(CrossPromoConfig crossPromoConfig)
		{
			string currentGameName = HFramework.Config.CurrentGameConfig.GameName;
			if (crossPromoConfig.PromotedGame.gameName != currentGameName)
			{
				SetupPromotedGame(crossPromoConfig.PromotedGame);
				return;
			}
			// With an empty backfill list nothing changes, so any previously chosen game and the
			// IsConfigured flag keep their values.
			if (crossPromoConfig.BackfillPromoGames.Count == 0)
			{
				return;
			}
			PromoGame newPromotedGame = crossPromoConfig.BackfillPromoGames[Random.Range(0, crossPromoConfig.BackfillPromoGames.Count)];
			SetupPromotedGame(newPromotedGame);
		}

		private void SetupPromotedGame(PromoGame newPromotedGame)
		{
			PromotedGame = newPromotedGame;
			// The previous game's result link and sprites go, so they are not shown for this one.
			resultPromo = new ResultPromoData();
			if (PromotedGame.IsIconSet())
			{
				StartFetchingImage(PromotedGame.spriteUrl);
			}
			if (PromotedGame.IsResultSet())
			{
				// The URL is set immediately. The two sprites are filled in later by the fetch
				// callbacks.
				resultPromo.url = newPromotedGame.promoUrl;
				StartFetchingResultImages(PromotedGame.resultButtonDownUrl, PromotedGame.resultButtonUpUrl);
			}
		}

		private void StartFetchingImage(string promotedGameSpriteUrl)
		{
			Singleton<CachedSpritesController>.GetInstance().GetSprite(promotedGameSpriteUrl, delegate(Sprite sprite)
			{
				// An image that arrives after a swap to another game is dropped.
				if (promotedGameSpriteUrl == PromotedGame.spriteUrl)
				{
					PromoImageFetched(sprite);
				}
			}, true);
		}

		private void StartFetchingResultImages(string buttonDownUrl, string buttonUpUrl)
		{
			// Likewise, sprites that arrive after a swap to another game are dropped.
			Singleton<CachedSpritesController>.GetInstance().GetSprite(buttonDownUrl, delegate(Sprite sprite)
			{
				if (buttonDownUrl == PromotedGame.resultButtonDownUrl)
				{
					// resultPromo is a struct field, so this writes the stored value. The
					// ResultPromo getter returns a copy, so callers must read it again to see
					// sprites that arrive later.
					resultPromo.buttonDownSprite = sprite;
				}
			}, true);
			Singleton<CachedSpritesController>.GetInstance().GetSprite(buttonUpUrl, delegate(Sprite sprite)
			{
				if (buttonUpUrl == PromotedGame.resultButtonUpUrl)
				{
					resultPromo.buttonUpSprite = sprite;
				}
			}, true);
		}

		private void PromoImageFetched(Sprite sprite)
		{
			// The PromoImage setter already sets IsImageFetched. Subscribers then receive the same
			// sprite.
			PromoImage = sprite;
			IsImageFetched = true;
			if (OnPromoImageFetched != null)
			{
				OnPromoImageFetched(sprite);
			}
		}

		public string GetPromoUrl()
		{
			// Picks a game on first use even before Start has run. This path does not check
			// IsCrossPromoEnabled.
			if (!IsConfigured)
			{
				GetPromoFromConfig(CrossPromoConfig);
			}
			return PromotedGame.promoUrl;
		}

		public Sprite GetPromoImage()
		{
			// Returns null until the first icon has been stored.
			return IsImageFetched ? PromoImage : null;
		}

		public bool IsSlideInEnabled()
		{
			return CrossPromoConfig.AnimationSlieInEnabled;
		}

		public bool IsIdleShakeEnabled()
		{
			return CrossPromoConfig.AnimationIdleShakeEnable;
		}

		public bool IsRedButtonEnabled()
		{
			return CrossPromoConfig.RedButtonEnabled;
		}

		public string GetPromoGame()
		{
			if (!IsConfigured)
			{
				GetPromoFromConfig(CrossPromoConfig);
			}
			return PromotedGame.gameName;
		}

		public bool IsCrossPromoEnabled()
		{
			return CrossPromoConfig.IsCrossPromoEnabled;
		}
	}
}
