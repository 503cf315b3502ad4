/*
 * Builds per-user save paths by filling the format strings in PlayerSaveConsts, with the uid as
 * argument {0} and, for game-scoped paths, the game name as argument {1}. Overloads choose between
 * the user-wide and per-game variants, and BuildPath makes that choice from whether gameName is
 * null.
 */
namespace H.Framework.PlayerSave
{
    /// <summary>
    /// Builds the save paths of PlayerSaveConsts for a user.
    /// </summary>
    public static class SavePathBuilder
    {
        /// <summary>
        /// The game's save, or with no game name the player's profile.
        /// </summary>
        public static string BuildPath(string uid, string gameName)
        {
            // Only null selects the profile path; an empty game name still produces a game path.
            if (gameName == null)
            {
                return string.Format(PlayerSaveConsts.PLAYER_SAVE_PROFILE_PATH, uid);
            }

            return string.Format(PlayerSaveConsts.PLAYER_SAVE_GAME_PATH, uid, gameName);
        }

        /// <summary>
        /// This is the user-wide wallet; the overload below gives one game's own wallet.
        /// </summary>
        public static string BuildWalletSavePath(string uid)
        {
            return string.Format(PlayerSaveConsts.PLAYER_SAVE_WALLET_PATH, uid);
        }

        public static string BuildWalletSavePath(string uid, string gameName)
        {
            return string.Format(PlayerSaveConsts.PLAYER_SAVE_GAME_WALLET_PATH, uid, gameName);
        }

        public static string BuildStatisticsProfilePath(string uid)
        {
            return string.Format(PlayerSaveConsts.PLAYER_PROFILE_STATISTICS_PATH, uid);
        }

        public static string BuildStatisticsGamePath(string uid, string gameName)
        {
            return string.Format(PlayerSaveConsts.PLAYER_GAME_STATISTICS_PATH, uid, gameName);
        }
    }
}
