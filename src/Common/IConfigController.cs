/*
 * Selects the current game's config by name or by object, reporting success as a bool, then
 * exposes the game and analytics settings.
 */
namespace H.Common
{
    using Framework.Config;

    public interface IConfigController
    {
        bool SetupCurrentGameConfig(string gameName);
        bool SetupCurrentGameConfig(GameConfig config);

        GameConfig GetGameConfig();
        AnalyticsConfig GetAnalyticsConfig();
    }
}
