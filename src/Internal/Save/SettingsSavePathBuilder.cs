/*
 * Builds per-user settings save paths by formatting each SettingsSaveConsts template with uid as
 * its first format argument.
 */
namespace H.Internal.Save
{
	public static class SettingsSavePathBuilder
	{
		public static string BuildSystemSettingsPath(string uid)
		{
			return string.Format(SettingsSaveConsts.SYSTEM_SETTINGS_PATH, uid);
		}

		public static string BuildSocialSettingsPath(string uid)
		{
			return string.Format(SettingsSaveConsts.SOCIAL_SETTINGS_PATH, uid);
		}
		
		public static string BuildRemindersSettingsPath(string uid)
		{
			return string.Format(SettingsSaveConsts.REMINDERS_SETTINGS_PATH, uid);
		}

        public static string BuildHubTutorialSettingsPath(string uid)
        {
            return string.Format(SettingsSaveConsts.HUB_TUTORIAL_SETTINGS_PATH, uid);
        }
    }
}
