/*
 * Base class for buttons that move the leaderboards window to another game in the hub's game list.
 * The current game is found by name, and subclasses choose the neighbor through GetElement and set
 * hide options. The game config is then switched before the leaderboard window is swapped.
 */
using System.Collections.Generic;
using H.Common;
using H.Framework.Config;
using UnityEngine;

namespace H.Internal.Windows
{
	public abstract class ChangeLeaderboardButton : MonoBehaviour
	{
		public void OnClick()
		{
			WindowLeaderboards leaderboards = GetComponentInParent<WindowLeaderboards>();

			// Clicks count only while the window rests at the zero anchored position, not while it
			// is dragged or tweening back.
			if (Equals(leaderboards.GetComponent<RectTransform>().anchoredPosition, Vector2.zero))
			{
				Swipe(leaderboards);
			}
		}

		public void Swipe(WindowLeaderboards leaderboardWindow)
		{
			GameHubConfig.GameInfo targetGameInfo = GetTargetGameConfig();

			// A null from GetElement leaves config and windows untouched.
			if (targetGameInfo == null)
			{
				return;
			}

			HCommon.Config.SetupGameConfig(targetGameInfo.gameName);
			SetHideOptions(leaderboardWindow);

			HInternal.Windows.SwapWindows(leaderboardWindow, H.Framework.Windows.WindowType.Leaderboards);
		}

		private GameHubConfig.GameInfo GetTargetGameConfig()
		{
			GameHubConfig hubConfig = HInternal.Config.GetHubConfig();
			List<GameHubConfig.GameInfo> gamesList = hubConfig.GamesInfo;

			int currentGameIndex = GetCurrentGameIndex(gamesList);

			return GetElement(currentGameIndex, gamesList);
		}

		protected abstract GameHubConfig.GameInfo GetElement(int index, List<GameHubConfig.GameInfo> gamesList);

		protected abstract void SetHideOptions(WindowLeaderboards window);

		private int GetCurrentGameIndex(List<GameHubConfig.GameInfo> gamesList)
		{
			GameConfig config    = HCommon.Config.GetGameConfig();
			string     thisGameID = config.GameName;
			// FindIndex returns -1 when the current game is not in the list, and GetElement
			// receives that -1.
			return gamesList.FindIndex(q => q.gameName.Equals(thisGameID));
		}

		protected bool IsInstalledAndUnlocked(GameHubConfig.GameInfo gameInfo)
		{
			// True only for an unlocked entry that has a game name and an empty bundle identifier.
			return gameInfo.isUnlocked && !string.IsNullOrEmpty(gameInfo.gameName) &&
			       string.IsNullOrEmpty(gameInfo.bundleIdentifier);
		}
	}
}
