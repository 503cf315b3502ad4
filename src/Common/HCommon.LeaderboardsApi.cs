using System.Collections.Generic;
using H.Common.Leaderboards;
using H.Framework;
using H.Framework.Leaderboards;
using H.Framework.PlayerSave;
using H.Framework.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
	public static partial class HCommon
	{
		/// <summary>
		/// Leaderboards object to call leaderboards related functions accordingly.
		/// </summary>
		public static class Leaderboards
		{
			/// <summary>
			/// Lazily made by InitLeaderboards; only UpdateLeaderboardInfo needs it.
			/// </summary>
			private static ILeaderboardsController leaderboardsController;

			/// <summary>
			/// Each access runs InitLeaderboards, so the controller is created on demand.
			/// </summary>
			private static ILeaderboardsController LeaderboardsController
			{
				get
				{
					// Creation happens here, on first access.
					InitLeaderboards();
					// Other members call HFramework.Leaderboards directly and never touch this
					// controller.
					return leaderboardsController;
				}
			}

			/// <summary>
			/// Sets score of current user.
			/// </summary>
			/// <param name="score">Score to set</param>
			public static void SetScoreDefault(long score)
			{
				// Needs a current game config; GameName comes from whatever SetupGameConfig set.
				string gameName = Config.GetGameConfig().GameName;
				// Always writes to the "global" board in "normal" mode; FetchBestScore and
				// FetchLeaderboards read the same pair.
				HFramework.Leaderboards.SetScore(gameName, score, LeaderboardConsts.DEFAULT_MODE, LeaderboardConsts.DEFAULT_LEADERBOARD);
			}

			/// <summary>
			/// Sets score based on gameName.
			/// </summary>
			/// <param name="score">Score to set</param>
			/// <param name="gameName">Game name to set to</param>
			public static void SetScore(long score, string gameName)
			{
				// Same board and mode as SetScoreDefault, for a game named by the caller.
				HFramework.Leaderboards.SetScore(gameName, score, LeaderboardConsts.DEFAULT_MODE, LeaderboardConsts.DEFAULT_LEADERBOARD);
			}

			/// <summary>
			/// Fetch all leaderboard info (best score, current ranking).
			/// </summary>
			public static void FetchBestScore()
			{
				// Requires both a game config and a signed-in user, since CurrentUser.UId is read
				// below.
				string gameName = Config.GetGameConfig().GameName;
				// "normal" and "global" must match the values used by SetScore to read the same
				// board.
				string mode = LeaderboardConsts.DEFAULT_MODE;
				string leaderboard = LeaderboardConsts.DEFAULT_LEADERBOARD;
				// The user id is passed as the uid argument.
				string userId = HFramework.Auth.CurrentUser.UId;

				// The result arrives later through OnBestScoreFetched, not as a return value.
				HFramework.Leaderboards.GetBestScore(gameName, mode, leaderboard, userId);
			}

			/// <summary>
			/// Fetch leaderboards with GetLeaderboardHandler result.
			/// </summary>
			public static void FetchLeaderboards()
			{
				// Uses the current game name, so call SetupGameConfig first.
				string gameName = Config.GetGameConfig().GameName;
				string mode = LeaderboardConsts.DEFAULT_MODE;
				string leaderboard = LeaderboardConsts.DEFAULT_LEADERBOARD;
				// At most 100 entries are asked for.
				int entriesLimit = LeaderboardConsts.DEFAULT_ENTRIES_LIMIT;

				// The result arrives through OnLeaderboardFetched.
				HFramework.Leaderboards.GetLeaderboard(gameName, mode, leaderboard, entriesLimit);
			}

			/// <summary>
			/// Handler which will be called when FetchLeaderboards is called.
			/// </summary>
			public static UnityAction<List<ScoreNode>, string> OnLeaderboardFetched
			{
				get
				{
					// Handlers live on HFramework.Leaderboards.
					return HFramework.Leaderboards.GetLeaderboardHandler;
				}
				set
				{
					// Replaces earlier handlers; use += to keep them.
					HFramework.Leaderboards.GetLeaderboardHandler = value;
				}
			}

			/// <summary>
			/// Handler which will be called when FetchBestScore is called.
			/// </summary>
			public static UnityAction<long> OnBestScoreFetched
			{
				get
				{
					// The long passed is the best score.
					return HFramework.Leaderboards.GetBestScoreHandler;
				}
				set
				{
					// Replaces earlier handlers.
					HFramework.Leaderboards.GetBestScoreHandler = value;
				}
			}

			/// <summary>
			/// Update player information on a leaderboard.
			/// </summary>
			public static void UpdateLeaderboardInfo()
			{
				// Loads the profile from Save, which needs a signed-in user.
				PlayerProfileSave save = HCommon.Save.GetProfile();
				// This is the only call that uses the local controller.
				LeaderboardsController.UpdateLeaderboardInfo(save);
			}

			/// <summary>
			/// Creates the controller only if none exists in the scene.
			/// </summary>
			private static void InitLeaderboards()
			{
				// An existing one in the scene is reused first.
				if (leaderboardsController == null)
					leaderboardsController = GameObjectHelper.FindController<ILeaderboardsController, MockLeaderboardsController, LeaderboardsController>();
				// Created under the name "LeaderboardsController" otherwise.
				if (leaderboardsController == null)
					leaderboardsController = GameObjectHelper.AddController<ILeaderboardsController, MockLeaderboardsController, LeaderboardsController>("LeaderboardsController", true);
			}
		}
	}
}
