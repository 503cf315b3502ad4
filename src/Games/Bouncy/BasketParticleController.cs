/*
 * Plays basket particle effects when the "EmitBascetParticle" event fires, alternating between the
 * left and right systems. Awake publishes the static Instance and builds the event delegate that
 * OnEnable and OnDisable register and remove.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class BasketParticleController : MonoBehaviour
    {
        public static BasketParticleController Instance;
        private UnityAction emitBasketParticle;

        public ParticleSystem L_particle;
        public ParticleSystem R_particle;
        [HideInInspector] public bool nextParticle = false;

        private void Awake()
        {
            Instance = this;
            // The delegate is built once and kept so that StopListening receives the same instance
            // that StartListening registered.
            emitBasketParticle = new UnityAction(EmitBasketParticle);
        }

        void OnEnable()
        {
            EventManager.StartListening("EmitBascetParticle", emitBasketParticle);
        }

        void OnDisable()
        {
            EventManager.StopListening("EmitBascetParticle", emitBasketParticle);
        }

        private void EmitBasketParticle()
        {
            // nextParticle flips on every call, so the effects alternate left, right, left. It
            // starts false, so the first emit is always the left one.
            if (!nextParticle)
            {
                L_particle.Play();
                nextParticle = !nextParticle;
            }
            else
            {
                R_particle.Play();
                nextParticle = !nextParticle;
            }
        }



    }
}
