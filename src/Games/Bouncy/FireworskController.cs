/*
 * Plays a set of firework particle systems together whenever the fireworks event is raised.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class FireworskController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction fireworks;
        public ParticleSystem[] fireworksParticle;

        private void Awake()
        {
            fireworks = new UnityEngine.Events.UnityAction(Fireworks);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.FIREWORKS, fireworks);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.FIREWORKS, fireworks);
        }

        private void Fireworks()
        {
            // Every entry is started in the same call, so all bursts begin together, and an empty
            // array plays nothing.
            for (int _i = 0; _i < fireworksParticle.Length; _i++)
            {
                fireworksParticle[_i].Play();
            }
        }
    } 
}
