/*
 * Names the street lamp and highscore text events heard by StreetLampController and
 * HighscoreTextController.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class maintins events
    /// </summary>
    public class CityEvents
    {
        public const string STREET_LAMP_ON = "StreetLampOn";
        public const string STREET_LAMP_OFF = "StreetLampOff";
        public const string HIGHSCORE_TEXT = "HighscoreText";
    }
}
