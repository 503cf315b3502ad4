/*
 * Identifies each window kind, numbered from 0 to 19 and then from 21 to 23.
 */
namespace H.Framework.Windows
{
    public enum WindowType
    {
        Settings,
        Profile,
        GameList,
        Leaderboards,
        HardCurrencyShop,
        Error,
        Avatars,
        CreatePlayer,
        Loading,
        Customization,
        InGameLeaderboards,
        InGameCurrencyShop,
        Info,
        FacebookLogin,
        InGameCurrencyTransfer,
        About,
        InGamePause,
        InGameResult,
        AsyncLoader,
        CameraFlash,
        /// <summary>
        /// The explicit 21 leaves no member with the value 20, so Start is 22 and InGameContinue is
        /// 23.
        /// </summary>
        MiniHub = 21,
        Start,
        InGameContinue
    }
}
