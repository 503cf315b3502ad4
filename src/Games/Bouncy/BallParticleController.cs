/*
 * Plays the assigned particle system each time the "PlayBallParticle" event fires, listening only
 * while the component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    public class BallParticleController : MonoBehaviour {
        private UnityAction emitBallParticle;
        public ParticleSystem particle;

        private void Awake() {
            emitBallParticle = new UnityAction(Emit);
        }

        private void OnEnable() {
            EventManager.StartListening("PlayBallParticle", emitBallParticle);
        }

        private void OnDisable() {
            EventManager.StopListening("PlayBallParticle", emitBallParticle);
        }

        private void Emit() {
            particle.Play();
        }
    }
}
