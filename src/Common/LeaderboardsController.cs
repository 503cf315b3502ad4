/*
 * Sends the best score from the local game save to the current game's leaderboard; a best score of
 * 0 or below is not sent.
 */
using H.Common;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine;

namespace H.Common
{
	public class LeaderboardsController : MonoBehaviour, ILeaderboardsController 
	{
		public void UpdateLeaderboardInfo(PlayerProfileSave playerInfo)
		{
			GameConfig gameConfig = HFramework.Config.CurrentGameConfig;
			GameSaveData save = HCommon.Save.GetLocalGameSave<GameSaveData>();

			if (save.GetBestScore() > 0)
			{
				HCommon.Leaderboards.SetScore(save.GetBestScore(), gameConfig.GameName);
			}
		}

	}
}
