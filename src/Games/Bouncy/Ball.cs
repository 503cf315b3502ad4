/*
 * Swaps the ball's look between a normal state and a "fire" state in response to global events.
 * "SetFire" fades the sprite to black, switches to the inverted skin and shows the fire particles.
 * "ResetFire" puts the normal skin back and hides the particles. "SwitchBallPosition" restarts the
 * particles if they are showing. Listeners are added in OnEnable and removed in OnDisable with the
 * same method groups.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    [Serializable]
    public class Ball : MonoBehaviour {
        [SerializeField] Sprite ballSkin;
        [SerializeField] Sprite invertedBallSkin;
        [SerializeField] ParticleSystem particles;

        private SpriteRenderer ballRenderer;
        /// <summary>
        /// True from the first "SetFire" until the next "ResetFire"; InverseSkin checks it so
        /// repeated fire events do not start the tween again.
        /// </summary>
        private bool isInversed;

        private void OnEnable() {
            EventManager.StartListening("SetFire", InverseSkin);
            EventManager.StartListening("ResetFire", SetNormalSkin);
            EventManager.StartListening("SwitchBallPosition", RestartFire);
        }

        private void SetNormalSkin() {
            isInversed = false;
            ballRenderer.sprite = ballSkin;
            StopFire();
        }

        private void InverseSkin() {
            if (isInversed) {
                return;
            }

            isInversed = true;
            Sequence seq = DOTween.Sequence();
            // OnComplete is set on the sequence returned by Append, not on the black fade, so the
            // sprite swap runs after both steps, once the colour has been set back to white.
            seq.Append(ballRenderer.DOColor(Color.black, 0.1f)).OnComplete(() => {
                ballRenderer.sprite = invertedBallSkin;
            });
            seq.Append(ballRenderer.DOColor(Color.white, 0f));

            SetFire();
        }

        private void OnDisable() {
            EventManager.StopListening("SetFire", InverseSkin);
            EventManager.StopListening("ResetFire", SetNormalSkin);
            EventManager.StopListening("SwitchBallPosition", RestartFire);
        }

        private void Awake() {
            // The renderer must be fetched before SetNormalSkin, which writes its sprite; that
            // call also hides the particles, so the ball starts without fire.
            ballRenderer = gameObject.GetComponent<SpriteRenderer>();

            SetNormalSkin();
        }

        private void SetFire() {
            particles.gameObject.SetActive(true);
        }

        private void StopFire() {
            particles.gameObject.SetActive(false);
        }

        private void RestartFire() {
            // Turning the object off and on restarts the effect, and the check leaves hidden fire
            // hidden.
            if (particles.gameObject.activeSelf) {
                particles.gameObject.SetActive(false);
                particles.gameObject.SetActive(true);
            }
        }

        public ParticleSystem.MinMaxGradient GetParticlesStartColor() {
            return particles.main.startColor;
        }
    }
}
