/*
 * Fires a left and a right stadium flash particle system at one of three strengths. Start caches
 * the emission module of each system. Each handler then sets both rates and plays both systems, so
 * a stronger scoring tier changes only how many flashes are emitted per second.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class FlashesController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction onPoint;
        UnityEngine.Events.UnityAction onCombo;
        UnityEngine.Events.UnityAction onSupercombo;

        public ParticleSystem L_flashParticle;
        public ParticleSystem R_flashParticle;
        ParticleSystem.EmissionModule L_emission;
        ParticleSystem.EmissionModule R_emission;

        private void Awake()
        {
            onPoint = new UnityEngine.Events.UnityAction(FlashOnPoint);
            onCombo = new UnityEngine.Events.UnityAction(FlashOnCombo);
            onSupercombo = new UnityEngine.Events.UnityAction(FlashOnSupercombo);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.STADIUM_FLASH_POINT, onPoint);
            EventManager.StartListening(AnimationsEvents.STADIUM_FLASH_COMBO, onCombo);
            EventManager.StartListening(AnimationsEvents.STADIUM_FLASH_SUPERCOMBO, onSupercombo);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.STADIUM_FLASH_POINT, onPoint);
            EventManager.StopListening(AnimationsEvents.STADIUM_FLASH_COMBO, onCombo);
            EventManager.StopListening(AnimationsEvents.STADIUM_FLASH_SUPERCOMBO, onSupercombo);
        }

        void Start()
        {
            // The inspector must assign both fields; this reads the ParticleSystem on each
            // assigned object.
            L_flashParticle = L_flashParticle.GetComponent<ParticleSystem>();
            R_flashParticle = R_flashParticle.GetComponent<ParticleSystem>();

            // EmissionModule is a struct that refers back to its system, so writing rateOverTime
            // on these cached copies changes the live systems. The handlers therefore rely on
            // Start having run.
            L_emission = L_flashParticle.emission;
            R_emission = R_flashParticle.emission;
        }

        void FlashOnPoint()
        {
            // A point emits five flashes per second, a combo 15 and a supercombo 30. The rate
            // stays until the next flash sets it.
            L_emission.rateOverTime = new ParticleSystem.MinMaxCurve(5.0f);
            R_emission.rateOverTime = new ParticleSystem.MinMaxCurve(5.0f);

            L_flashParticle.Play();
            R_flashParticle.Play();
        }

        void FlashOnCombo()
        {
            L_emission.rateOverTime = new ParticleSystem.MinMaxCurve(15.0f);
            R_emission.rateOverTime = new ParticleSystem.MinMaxCurve(15.0f);

            L_flashParticle.Play();
            R_flashParticle.Play();
        }

        void FlashOnSupercombo()
        {
            L_emission.rateOverTime = new ParticleSystem.MinMaxCurve(30.0f);
            R_emission.rateOverTime = new ParticleSystem.MinMaxCurve(30.0f);

            L_flashParticle.Play();
            R_flashParticle.Play();
        }

    }
}
