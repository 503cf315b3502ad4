/*
 * Tracks the city's night, rain and lightning state from the fire events and from the score and
 * combo polled each frame. Fire set brings night and fire reset brings day. At night, the end of a
 * combo raises lightning. Reaching rainLimit points starts rain. Each state is kept in a flag so
 * its event is raised once per change.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class CityBehaviour : MonoBehaviour
    {
        public static CityBehaviour Instance;

        private int currentPoints;
        public int dayLimit;
        public int rainLimit;
        private bool weatherChanged;
        private bool itsRainy;

        [HideInInspector]
        public bool itsNight;
        private int previousCombo;

        private void Awake()
        {
            // Each Awake overwrites the static field, so the last city object to wake is the one
            // other classes read.
            Instance = this;
        }

        void Start()
        {
            previousCombo = 0;
            currentPoints = 0;
            weatherChanged = false;
            itsRainy = false;
            itsNight = false;
        }

        void OnEnable()
        {
            EventManager.StartListening(BallEvents.SET_FIRE, SetNight);
            EventManager.StartListening(BallEvents.RESET_FIRE, SetDay);
        }

        void OnDisable()
        {
            EventManager.StopListening(BallEvents.SET_FIRE, SetNight);
            EventManager.StopListening(BallEvents.RESET_FIRE, SetDay);
        }

        private void SetDay()
        {
            // Both switches do nothing when the city is already in the requested state, so
            // repeated fire events raise no extra animation events.
            if (!itsNight)
                return;

            weatherChanged = false;
            itsNight = false;
            itsRainy = false;

            EventManager.TriggerEvent(AnimationsEvents.SET_DAY);
            EventManager.TriggerEvent(AnimationsEvents.RAIN_STOP);
        }

        private void SetNight()
        {
            if (itsNight)
                return;

            EventManager.TriggerEvent(AnimationsEvents.SET_NIGHT);
            weatherChanged = true;
            itsNight = true;
        }

        void Update()
        {
            currentPoints = PointsController.Instance.CurrentPoints;

            if (itsNight)
            {
                var _newCombo = ComboPointsController.Instance.ComboStatus();

                if (_newCombo > 0)
                {
                    // The last positive combo is kept so its drop to zero is seen only once. For
                    // example, combo 4 and then 0 raises one lightning and resets this to 0, so
                    // later zero frames raise none.
                    previousCombo = _newCombo;
                }
                else if (previousCombo > _newCombo)
                {
                    previousCombo = 0;

                    EventManager.TriggerEvent(AnimationsEvents.LIGHTNING);
                }
            }

            // Rain does not depend on night. With rainLimit 10, rain starts on the first frame
            // points reach 10 and keeps going until day clears the flag.
            if (currentPoints >= rainLimit && !itsRainy)
            {
                EventManager.TriggerEvent(AnimationsEvents.RAIN_START);
                itsRainy = true;
            }

      
            // A score back at zero after nightfall brings the day back and clears the flags, so
            // night and rain can trigger again.
            if (currentPoints == 0 && weatherChanged)
            {
                weatherChanged = false;
                itsNight = false;
                itsRainy = false;
            EventManager.TriggerEvent(AnimationsEvents.SET_DAY);
            EventManager.TriggerEvent(AnimationsEvents.RAIN_STOP);
            }

        }
    }
}
