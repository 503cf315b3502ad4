/*
 * Darkens a gradient background at night and restores it by day. It answers the fire set and reset
 * events by tweening its two colour properties.
 */
using UnityEngine;
using DG.Tweening;

namespace H.Games.Bouncy
{
    
    public class NightGradient : MonoBehaviour
    {
        Material gradient;
        /// <summary>
        /// Guards both handlers so repeated events act only once. For example, two fire set events
        /// in a row still take 0.8 to 0.4, not to 0.2.
        /// </summary>
        bool isNight;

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

        void Start()
        {
            var _MR = GetComponent<MeshRenderer>();
            // The renderer gets its own copy of the material, so the tweens leave the shared asset
            // and other renderers untouched.
            _MR.sharedMaterial = new Material(_MR.sharedMaterial);
            gradient = _MR.sharedMaterial;
        }

        private void SetNight()
        {
            if (isNight)
                return;

            // Colours are read when the tween starts. 0.8 halves to 0.4 and doubles back to 0.8;
            // SetDay finishes a darkening still running before it doubles.
            gradient.DOColor((gradient.GetColor("_Color1") / 2), "_Color1", 1.0f);
            gradient.DOColor((gradient.GetColor("_Color2") / 2), "_Color2", 1.0f);
            isNight = true;
        }

        private void SetDay()
        {
            if (!isNight)
                return;

            gradient.DOKill(true);
            gradient.DOColor((gradient.GetColor("_Color1") * 2), "_Color1", 1.0f);
            gradient.DOColor((gradient.GetColor("_Color2") * 2), "_Color2", 1.0f);
            isNight = false;
        }
    }
}
