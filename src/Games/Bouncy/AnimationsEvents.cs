/*
 * Collects the string names of scenery effect events sent through EventManager. An effect is
 * raised by passing one of these constants to TriggerEvent and heard by passing the same constant
 * to StartListening. A trigger and its listeners meet only through the value here.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class maintins events
    /// </summary>
    public class AnimationsEvents
    {
        /// <summary>
        /// City crowd events. The combo and super combo start and stop pairs drive the animator
        /// bools in PeopleAnimationController.
        /// </summary>
        public const string CITY_SCORE_ANIM = "ScoreAnim";
        public const string CITY_COMBO_START = "ComboStart";
        public const string CITY_COMBO_STOP = "ComboStop";
        public const string CITY_SUPER_COMBO_START = "SuperComboStart";
        public const string CITY_SUPER_COMBO_STOP = "SuperComboStop";
        /// <summary>
        /// CityBehaviour raises day and night, and NightController listens and tweens the buildings
        /// and the camera background.
        /// </summary>
        public const string SET_DAY = "SetDay";
        public const string SET_NIGHT = "SetNight";
        /// <summary>
        /// CityBehaviour raises rain start and stop, and WeatherController plays or stops the rain
        /// particles.
        /// </summary>
        public const string RAIN_START = "RainStart";
        public const string RAIN_STOP = "RainStop";
        public const string LIGHTNING = "Lightning";
        /// <summary>
        /// LightsBehaviour raises these three at night as the combo count rises or falls back to
        /// zero.
        /// </summary>
        public const string CITY_COMON_LIGHT = "CityComonLigh";
        public const string CITY_COMBO_LIGHT = "CityComboLight";
        public const string CITY_SUPER_LIGHT = "CitySuperLight";
        public const string CITY_NEW_BEST = "CityNewBest";
        public const string CITY_TURN_OFF_LIGHTS = "CityTurnOffLights";
        public const string FIREWORKS = "Fireworks";
        /// <summary>
        /// FlashesController, StadiumLightsController and StadiumCheerController listen for the
        /// stadium flash, light and cheer names.
        /// </summary>
        public const string STADIUM_FLASH_POINT = "StadiumFlashPoint";
        public const string STADIUM_FLASH_COMBO = "StadiumFlashCombo";
        public const string STADIUM_FLASH_SUPERCOMBO = "StadiumFlashSupercombo";
        public const string STADIUM_LIGHTS_COMBO_ON = "StadiumLightsComboOn";
        public const string STADIUM_LIGHTS_COMBO_OFF = "StadiumLightsComboOff";
        public const string STADIUM_LIGHTS_SUPERCOMBO_ON = "StadiumLightsSupercomboON";
        public const string STADIUM_LIGHTS_SUPERCOMBO_OFF = "StadiumLightsSupercomboOff";
        public const string CHEER_POINT = "StadiumCheerPoint";
        public const string CHEER_COMBO = "StadiumCheerCombo";
        public const string CHEER_SUPERCOMBO = "StadiumCheerSupercombo";
        public const string BEACH_WAVE_BOUNCE = "BeachWaveBounce";
        public const string BEACH_SCORE = "BeachScore";
        public const string BEACH_COMBO_START = "BeachComboStart";
        public const string BEACH_COMBO_STOP = "BeachComboStop";
        public const string BEACH_SUPERCOMBO_START = "BeachSuperComboStart";
        public const string BEACH_SUPERCOMBO_STOP = "BeachSuperComboStop";
        public const string BEACH_SUN_DOWN= "BeachSunDown";
        public const string BEACH_SUN_UP = "BeachSunUp";
        public const string BEACH_CHEER_COMBO = "BeachCheerCombo";
        public const string BEACH_CHEER_SUPERCOMBO = "BeachCheerSupercombo";
    }
}
