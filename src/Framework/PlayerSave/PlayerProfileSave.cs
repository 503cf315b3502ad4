/*
 * Saved player profile: sign-in flag, display name, avatar URLs and accumulated play time. Name
 * and avatar changes log an analytics event and save at once through HCommon.Save; play time is
 * only added in memory. Merging keeps whichever value carries more information.
 */
using H.Common;
using H.Common.Analytics;
using H.Internal;


using System.Collections.Generic;
using UnityEngine;

namespace H.Framework.PlayerSave
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "PlayerProfile.asset", menuName = "Dorrania/Save/PlayerProfile")]
    public class PlayerProfileSave : AbstractSaveData
    {
        public bool isSignedIn;

        public override bool IsLocal
        {
            get
            {
                return false;
            }
        }

        public bool IsSignedIn
        {
            // Reads as signed in when the stored flag is set or a Facebook login is active; the
            // setter only touches the flag.
            get { return isSignedIn || HCommon.Social.IsFBLoggedIn(); }
            set { isSignedIn = value; }
        }

        public string displayName = "";
        public string avatarUrl = "";
        public string localFacebookAvatarURL;
        public int totalPlayTime;
        
        public override void MergeSave(AbstractSaveData mergeWith)
        {
            // Direct cast, so a mergeWith of another type throws InvalidCastException.
            PlayerProfileSave data = (PlayerProfileSave)mergeWith;

            // Play time takes the larger value, and each text field is filled only when it is
            // empty here and set in the other save. The sign-in flag can only turn on.
            totalPlayTime = Mathf.Max(totalPlayTime, data.totalPlayTime);

            if (string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(data.displayName))
            {
                displayName = data.displayName;
            }

            if (string.IsNullOrEmpty(avatarUrl) && !string.IsNullOrEmpty(data.avatarUrl))
            {
                avatarUrl = data.avatarUrl;
            }

            if (string.IsNullOrEmpty(localFacebookAvatarURL) && !string.IsNullOrEmpty(data.localFacebookAvatarURL))
            {
                localFacebookAvatarURL = data.localFacebookAvatarURL;
            }

            if (!isSignedIn && data.isSignedIn)
            {
                isSignedIn = true;
            }
        }

        public void ChangeName(string newName)
        {
            // The event fires only for a real change; a change in letter case alone is not logged.
            if (!string.Equals(displayName, newName, System.StringComparison.CurrentCultureIgnoreCase))
            {
                HCommon.Analytics.LogCustomEvent(new CustomEventData("name_changed", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_OPTIONS, AnalyticsConst.VALUE_PROFILE,
                    new Dictionary<string, object>() { { AnalyticsConst.PARAM_NICKNAME, newName } },
                    AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
            }

            // Names are stored in upper case for the current culture; a null newName throws here,
            // after the comparison.
            displayName = newName.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            SaveLocally();
        }

        public void ChangeAvatarUrl(string url)
        {
            // Logged on every call, even when the URL is unchanged.
            HCommon.Analytics.LogCustomEvent(new CustomEventData("avatar_changed", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_OPTIONS, AnalyticsConst.VALUE_PROFILE,
                new Dictionary<string, object>() { { AnalyticsConst.PARAM_AVATAR_ID, url } },
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
            avatarUrl = url;
            SaveLocally();
        }

        public void AddPlayTime(int time)
        {
            // Not saved here; it reaches storage with the next save of this profile.
            totalPlayTime += time;
        }

        public override void SaveLocally()
        {
            HCommon.Save.SaveProfile(this, true); 
        }
    }

}
