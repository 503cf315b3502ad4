/*
 * Holds format strings for settings save paths, each taking {0} in the same playerSaves/{0}/
 * prefix used by the player save paths.
 */
namespace H.Internal.Save
{
    public static class SettingsSaveConsts
    {
        /// <summary>
        /// This is the folder path, ending with a slash, while the others name single settings
        /// records inside it.
        /// </summary>
        public const string SETTINGS_PATH = "playerSaves/{0}/settings/" ;
        public const string SYSTEM_SETTINGS_PATH = "playerSaves/{0}/settings/systemSettings";
        public const string SOCIAL_SETTINGS_PATH = "playerSaves/{0}/settings/socialSettings";
        public const string REMINDERS_SETTINGS_PATH = "playerSaves/{0}/settings/remindersSettings";
        public const string HUB_TUTORIAL_SETTINGS_PATH = "playerSaves/{0}/settings/hubTutorialSettings";
    }
}
