namespace H.Internal.Save
{
	/// <summary>
	/// Per-player settings paths. The uid becomes a single segment, so "abc" gives
	/// "playerSaves/abc/settings/systemSettings".
	/// </summary>
	public static class SettingsSavePathBuilder
	{
		public static string BuildSystemSettingsPath(string uid)
		{
			return string.Format("playerSaves/{0}/settings/systemSettings", uid);
		}

		public static string BuildSocialSettingsPath(string uid)
		{
			return string.Format("playerSaves/{0}/settings/socialSettings", uid);
		}
		
		public static string BuildRemindersSettingsPath(string uid)
		{
			return string.Format("playerSaves/{0}/settings/remindersSettings", uid);
		}

        public static string BuildHubTutorialSettingsPath(string uid)
        {
            return string.Format("playerSaves/{0}/settings/hubTutorialSettings", uid);
        }
    }
}
