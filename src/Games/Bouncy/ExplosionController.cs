/*
 * Plays a particle effect each time "BallExplosion" is raised, and listens only while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ExplosionController : MonoBehaviour
    {
        private UnityAction explosion;

        public ParticleSystem explosionParticle;

        private void Awake()
        {
            // The delegate is cached once, so OnDisable passes StopListening the same instance
            // that OnEnable registered.
            explosion = Explosion;
        }

        private void OnEnable()
        {
            EventManager.StartListening("BallExplosion", explosion);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BallExplosion", explosion);
        }

        private void Explosion()
        {
            explosionParticle.Play();
        }
    }
}
