/*
 * Collects the string names of game flow events sent through EventManager. They cover the timer,
 * screen shake, game start and game over, coin changes, UI animations, object scaling and the best
 * score display. A sender and its listeners match only by passing the same constant.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class maintins events
    /// </summary>
    public class GameEvents
    {

        public const string LAUNCH_TIMER = "LaunchTimer";
        public const string STOP_TIMER = "StopTimer";
        public const string SHAKE = "Shake";
        public const string GAME_OVER = "GameOver";
        public const string ADD_CURRENT_COIN = "AddCurrentCoin";
        public const string SUBTRACT_COIN_AMOUNT = "UpdateCoinAmount";
        public const string UI_ANIM_GET_POINT = "UiAnimGetPoint";
        public const string UI_ANIM_TIME_PULSE = "UiAnimTimePulse";
        public const string UI_ANIM_CLEAR = "UiAnimClear";
        public const string SCALE_GAME_OBJECTS = "ScaleGameObjects";
        public const string SHOW_BEST_SCORE = "ShowBestScore";
        public const string RESET_TIMER = "ResetTimer";
        public const string GAME_STARTED = "GameStarted";
        
    }
}
