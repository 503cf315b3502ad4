/*
 * Holds save node names and format strings for paths under playerSaves.
 */
namespace H.Framework.PlayerSave
{
    public static class PlayerSaveConsts
    {
        public const string PROFILE_SAVE = "playerProfile";
        public const string PLAYER_SAVES = "playerSaves";
        public const string PLAYER_GAMES_SAVES = "games";
        public const string PLAYER_WALLET = "wallet";
        public const string STATISTICS = "statistics";
        /// <summary>
        /// {0} is filled by the caller and {1} is the game, e.g. Format(PLAYER_SAVE_GAME_PATH,
        /// "u1", "g") gives "playerSaves/u1/games/g/save".
        /// </summary>
        public const string PLAYER_SAVE_PATH = "playerSaves/{0}/";
        public const string PLAYER_SAVE_PROFILE_PATH = "playerSaves/{0}/playerProfile";
        public const string PLAYER_SAVE_WALLET_PATH = "playerSaves/{0}/wallet";
        /// <summary>
        /// The path literals repeat the node names above, so renaming a node means changing both.
        /// </summary>
        public const string PLAYER_SAVE_GAME_PATH = "playerSaves/{0}/games/{1}/save";
        public const string PLAYER_SAVE_GAME_WALLET_PATH = "playerSaves/{0}/games/{1}/wallet";
        public const string PLAYER_PROFILE_STATISTICS_PATH = "playerSaves/{0}/statistics";
        public const string PLAYER_GAME_STATISTICS_PATH = "playerSaves/{0}/games/{1}/statistics";
    }
}
