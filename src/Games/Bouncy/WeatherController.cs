/*
 * Starts and stops a rain particle system when CityBehaviour raises rain start and rain stop. It
 * raises them when points reach rainLimit and when day returns.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class WeatherController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction startRain;
        UnityEngine.Events.UnityAction stopRain;

        public ParticleSystem rain;

        private void Awake()
        {
            startRain = new UnityEngine.Events.UnityAction(StartRain);
            stopRain = new UnityEngine.Events.UnityAction(StopRain);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.RAIN_START, startRain);
            EventManager.StartListening(AnimationsEvents.RAIN_STOP, stopRain);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.RAIN_START, startRain);
            EventManager.StopListening(AnimationsEvents.RAIN_STOP, stopRain);
        }

        void Start()
        {
            // The rain stays off until the first rain start, whatever the system's play-on-awake
            // setting.
            rain.Stop();
        }

        private void StartRain()
        {
            rain.Play();
        }

        private void StopRain()
        {
            rain.Stop();
        }
    }
}
