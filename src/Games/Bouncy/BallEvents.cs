/*
 * Collects the string names of ball events sent through EventManager. A trigger and its listeners
 * match only by passing the same constant.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class maintins events
    /// </summary>
    public class BallEvents
    {
        public const string BALL_JUMP = "BallJump";
        /// <summary>
        /// AuraController restarts an aura that is already showing when this is raised.
        /// </summary>
        public const string SWITCH_BALL_POSITION = "SwitchBallPosition";
        public const string SCORE = "Score";
        public const string REVERSE_MOVEMENT = "ReverseMovement";
        public const string RESTART_BALL = "RestartBall";
        public const string BALL_CHANGE_SKIN = "BallChangeSkin";
        public const string PLAY_BALL_PARTICLE = "PlayBallParticle";
        public const string SHOW_INCREMENT_TEXT = "ShowIncrementText";
        public const string ENVI_TOUCHED = "EnviTouched";
        public const string RESET_TOUCH = "ResetTouch";
        public const string ADD_COMBO = "AddCombo";
        public const string RESET_COMBO = "ResetCombo";
        /// <summary>
        /// Fire set and reset also act as night and day switches, because CityBehaviour and
        /// NightGradient both listen for them.
        /// </summary>
        public const string SET_FIRE = "SetFire";
        public const string RESET_FIRE = "ResetFire";
        public const string BALL_EXPLOSION = "BallExplosion";
        /// <summary>
        /// AuraController shows the aura on start and hides it on stop. It hides the aura before
        /// showing it, so an aura already shown starts over.
        /// </summary>
        public const string START_AURA = "StartAura";
        public const string STOP_AURA = "StopAura";
        public const string SCALE_BALL = "ScaleBall";
        public const string RESET_BALL_POS = "ResetBallPos";
        public const string BOARD_TOUCHED = "BoardTouched";
        public const string BOARD_RESET = "BoardReset";
        public const string HIGH_SHOT = "HighShot";
        public const string RESET_HIGH_SHOT = "ResetHighShot";
        public const string BUZZER = "Buzzer";
        public const string RESET_BUZZER = "ResetBuzzer";
        public const string COIN_TOUCHED = "CoinTouched";
        public const string PLAY_WAVE = "PlayWave";
    }
}
