/*
 * Holds the string keys (PARAM_) and string values (VALUE_) that analytics events carry in their
 * parameter dictionaries and sub-value slots. BaseAnalyticsController reads them when it builds
 * launch, focus, gameplay and notification events. The fields are static strings rather than
 * const, so they are read at run time and not copied into callers when they compile.
 */
using UnityEngine;

namespace H.Common.Analytics
{
    public static class AnalyticsConst
    {
        // Parameters names

        public static string PARAM_FIRST = "st1";
        /// <summary>
        /// PARAM_FIRST, PARAM_SECOND and PARAM_THIRD have the same names as CustomEventData's three
        /// sub-value fields. BuildEventParamsScore in BaseAnalyticsController uses PARAM_FIRST as a
        /// dictionary key with the gameplay value.
        /// </summary>
        public static string PARAM_SECOND = "st2";
        public static string PARAM_THIRD = "st3";
        public static string PARAM_NAME = "name";
        public static string PARAM_VALUE = "value";
        public static string PARAM_SKU = "sku";
        public static string PARAM_HUB_FLAG = "hub";
        public static string PARAM_ID = "id";
        public static string PARAM_ID_TYPE = "id_type";
        public static string PARAM_ONLINE = "online";
        public static string PARAM_SESSIONS = "sessions";
        public static string PARAM_NOTIFICATION_ID = "notification_id";
        /// <summary>
        /// These three are format templates whose {0} placeholder is filled by string.Format, so
        /// string.Format(PARAM_RANK_GAME, 3) gives "rank_3". Used without formatting, they send the
        /// braces literally.
        /// </summary>
        public static string PARAM_BEST_SCORE_GAME = "best_score_{0}";
        public static string PARAM_RANK_GAME = "rank_{0}";
        public static string PARAM_GAMES_PLAYED = "games_{0}";
        /// <summary>
        /// CountTouches increments this key in the game statistics save each time a touch begins.
        /// </summary>
        public static string PARAM_TAPS = "taps";
        public static string PARAM_GAMES = "games";
        public static string PARAM_BEST_SCORE = "best_score";
        public static string PARAM_CHIPS_ADDED = "chips_added";
        public static string PARAM_CHIPS_SPENT = "chips_spent";
        public static string PARAM_CHIPS = "chips";
        public static string PARAM_BASKETS = "baskets";
        public static string PARAM_TIME = "time";
        public static string PARAM_MAX_COMBO = "max_combo";
        public static string PARAM_FLOORS = "floors";
        public static string PARAM_MAX_FLOORS = "max_floors";
        public static string PARAM_LAST_NAME = "last_name";
        public static string PARAM_FIRST_NAME = "first_name";
        public static string PARAM_EMAIL = "email";
        public static string PARAM_AVATAR_ID = "avatar_id";
        public static string PARAM_RANK = "rank";
        public static string PARAM_SCORE_PAUSE = "score_when_paused";
        public static string PARAM_SCORE_RESUME = "score_when_resumed";
        public static string PARAM_FINAL_SCORE = "final_score";
        public static string PARAM_SCORE_EXIT = "score_when_exited";
        public static string PARAM_PRESET_ID = "preset_id";
        public static string PARAM_NICKNAME = "nickname";
        public static string PARAM_MENU_ADDONS = "menu_addons";
        public static string PARAM_INGAME_ADDONS = "ingame_addons";
        public static string PARAM_CROSS_PROMO = "cross_promo";

        // Values name

        public static string VALUE_PAUSE = "pause";
        /// <summary>
        /// Values go into the st1, st2 or st3 slots. Launch events use VALUE_LAUNCH as st1, and use
        /// VALUE_NOTIFICATION as st2 when a notification is pending.
        /// </summary>
        public static string VALUE_NOTIFICATION = "notification";
        public static string VALUE_GAME_END = "game_end";
        public static string VALUE_LAUNCH = "launch";
        public static string VALUE_MENU = "menu";
        public static string VALUE_GAMEPLAY = "gameplay";
        public static string VALUE_BUTTON = "button";
        public static string VALUE_EXIT = "exit";
        public static string VALUE_OPTIONS = "options";
        public static string VALUE_RESULT = "result";
        /// <summary>
        /// VALUE_FACEBOOK and VALUE_FACEBOOK_ID hold the same text, as do VALUE_ONLINE_ID and
        /// PARAM_ONLINE, and VALUE_CROSS_PROMO and PARAM_CROSS_PROMO, so a receiver cannot tell
        /// them apart from the string alone.
        /// </summary>
        public static string VALUE_FACEBOOK = "facebook";
        public static string VALUE_PROFILE = "profile";
        public static string VALUE_CUSTOM = "custom";
        public static string VALUE_OFFLINE_ID = "offline";
        public static string VALUE_ONLINE_ID = "online";
        public static string VALUE_FACEBOOK_ID = "facebook";
        public static string VALUE_MONETIZATION = "monetization";
        public static string VALUE_CONTINUE = "continue";
        public static string VALUE_REWARDED = "rewarded";
        public static string VALUE_DEATH = "death";
        public static string VALUE_RESTART = "restart";
        public static string VALUE_APP = "app";
        public static string VALUE_CROSS_PROMO = "cross_promo";
        public static string VALUE_CROSS_PROMO_RESULT = "cross_promo_result";
        public static string VALUE_CHALLENGE = "challenge";
        /// <summary>
        /// PARAM_PROMO_GAME, PARAM_CROSS_PROMO_COLOR and PARAM_AGE_RANGE sit among the values but
        /// carry the PARAM_ prefix. Their position in the class changes nothing about how they are
        /// read.
        /// </summary>
        public static string PARAM_PROMO_GAME = "promoted_game";
        public static string PARAM_CROSS_PROMO_COLOR = "cross_promo_color";
        public static string VALUE_UNITYADS = "unity_ads";
		public static string PARAM_AGE_RANGE = "fb_age_range";
		public static string VALUE_RETENTION = "retention";



        public static string PARAM_ITEMID = "item_id";
        public static string PARAM_CATEGORY = "item_category";
        public static string PARAM_ITEM_VALUE = "item_value";
        public static string VALUE_GIFTS_CLAIMED = "gifts_claimed";
    }
}
