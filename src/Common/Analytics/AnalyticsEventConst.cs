/*
 * Collects, as compile-time constants, the event names passed as the first argument of
 * CustomEventData, plus one helper that builds score-milestone names. BaseAnalyticsController uses
 * LAUNCH, LAUNCH_OPENED, RESUME and the gameplay and focus names, and ProgressionEvents uses
 * Progression. Because these are const, their text is copied into every calling assembly when it
 * compiles, so changing one needs those callers rebuilt.
 */
namespace H.Common.Analytics
{
    public static class AnalyticsEventConst
    {
        /// <summary>
        /// LAUNCH goes out once per InitAnalytics to HBI, Firebase and AppsFlyer, and RESUME is
        /// sent from OnNotificationClicked. Both events use "launch" as their st1.
        /// </summary>
        public const string LAUNCH = "launch";
        public const string RESUME = "resume";

        /// <summary>
        /// OnAppStart sends LAUNCH_OPENED to AnalyticsTarget.All rather than to the three named
        /// targets that LAUNCH uses.
        /// </summary>
        public const string LAUNCH_OPENED = "launch_opened";
        public const string VIDEO_STARTED = "video_started";
        /// <summary>
        /// Several identifiers differ from their text: this one is "video_finished", and
        /// GAME_RESUME is "game_resumed". Analytics receives the text, so search dashboards by the
        /// value, not the constant name.
        /// </summary>
        public const string VIDEO_ENDED = "video_finished";
        public const string RANK_CLICKED = "rank_clicked";
        public const string RANK_CLOSED = "rank_closed";
        public const string OPTIONS_CLICK = "options_clicked";
        public const string OPTIONS_CLOSED = "options_closed";
        public const string PRESETS_CLICKED = "presets_clicked";
        public const string PRESETS_CLOSED = "presets_closed";
        public const string PRESET_CHOSEN = "preset_chosen";
        public const string PRESET_UNLOCKED = "preset_unlocked";
        public const string PRESET_LOCKED = "preset_locked";
        public const string MUSIC_OFF = "music_turned_off";
        public const string MUSIC_ON = "music_turned_on";
        public const string SOUND_OFF = "sound_turned_off";
        public const string SOUND_ON = "sound_turned_on";
        public const string ABOUT_CLICK = "about_clicked";
        public const string ABOUT_CLOSED = "about_closed";
        public const string SUPPORT_CLICK = "contact_support_clicked";
        public const string GAME_EXIT_DISPLAYED = "game_exit_displayed";
        public const string GAME_EXIT_YES = "game_exit_yes";
        public const string GAME_EXIT_NO = "game_exit_no";
        public const string BACK_TO_HUB = "back_to_hub_button";
        public const string GAME_STARTED = "game_started";
        /// <summary>
        /// OnGamePaused chooses among the pause and focus names using PauseState. Focus lost gives
        /// FOCUS_LOST or FOCUS_RESUMED, otherwise GAME_PAUSED or GAME_RESUME, and each carries the
        /// score as value.
        /// </summary>
        public const string GAME_PAUSED = "game_paused";
        public const string GAME_RESUME = "game_resumed";
        /// <summary>
        /// OnGameplayStart sends GAME_STARTED and OnGameplayEnd sends GAME_FINISHED; the finished
        /// event also carries the chips gained since the round began.
        /// </summary>
        public const string GAME_FINISHED = "game_finished";
        public const string GAME_EXITED = "game_exited";
        public const string SEND_CHALLGENGE = "send_challenge_clicked";
        public const string FB_CONNECT_INIT = "fb_connect_initiated";
        public const string FB_CONNECT_FAILED = "fb_connect_failed";
        public const string FB_CONNECT_FAILED_CLOSED = "fb_connect_failed_closed";
        public const string FB_CONNECT_SUCCESS = "fb_connect_completed";
        public const string PROFILE_OPENED = "profile_opened";
        public const string NAME_CHANGED = "name_changed";
        public const string AVATAR_CHANGED = "avatar_changed";
        public const string INFO_CLICK = "info_clicked";
        public const string INFO_DISPLAYED = "info_displayed";
        public const string PLAY_CLICKED = "play_clicked";
        public const string INFO_CLOSED = "info_closed";
        public const string GAME_RETURNED = "game_returned";
        public const string FOCUS_LOST = "focus_lost";
        public const string FOCUS_RESUMED = "focus_resumed";
        public const string GAME_CONTINUED = "game_continued";
		public const string COMBO = "combo";
        public const string BASKET_HIT = "basket_hit";

		public const string FB_CONNECT_AGE_RANGE = "fb_connect_age_range";

        public const string PRESETS_PURSHASED = "presets_purchased";
        public const string ADDONS_UNLOCKED = "addons_unlocked";

		// Retention

        public const string REWARD_CLICK = "reward_clicked";
        public const string REWARD_COLLECTED = "reward_collected";
        public const string REWARD_SHOWN = "reward_shown";

        public const string ADDON_HEADSTART = "headstart_activated";
        public const string ADDON_COIN_DOUBLER = "coin_doubler_activated";
        public const string ADDON_INSURANCE = "insurance_activated";
        public const string ADDON_UNDO = "undo_activated";

        public const string ADDON_TIME_LAPSE = "time_lapse_activated";

        // Cross Promo
        public const string CROSS_PROMO_CLICK = "cross_promo_click";
        public const string CROSS_PROMO_SHOWN = "cross_promo_shown";

		public const string CONTINUE_BUTTON_SHOWN = "continue_button_shown";
        public const string CONTINUE_BUTTON_CLICK = "continue_button_click";
        public const string CONTINUE_TIME_END = "continue_time_end";

        public const string NO_THANKS_BUTTON_SHOWN = "no_thanks_button_shown";
        public const string NO_THANKS_BUTTON_CLICK = "no_thanks_button_click";

        public const string REDIRECT_BUTTON_CLICKED = "redirect_button_clicked";
        public const string REDIRECT_BUTTON_SHOWN = "redirect_button_shown";

		public const string GIFT_CLAIMED = "gift_claimed";

        /// <summary>
        /// Private prefix for milestone names, reachable only through Progression.
        /// </summary>
        private const string PROGRESSION = "hscore";
        /// <summary>
        /// Joins the prefix and the number with an underscore, so Progression(25) returns
        /// "hscore_25" and Progression(-5) returns "hscore_-5". ProgressionEvents calls it once per
        /// threshold crossed.
        /// </summary>
        public static string Progression(int value)
        {
            return $"{PROGRESSION}_{value}";
        }
    }
}
