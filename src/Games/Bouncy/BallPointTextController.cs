/*
 * Shows a floating "+N" label. ShowText sets the text, makes it fully opaque and moves it to the
 * spawn point. It then starts a tween that raises the label by distance over time and fades it out
 * during the second half. Instance is set in Awake, so the last object awakened is the one reached
 * through it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy {
    public class BallPointTextController : MonoBehaviour {

        public static BallPointTextController Instance;
        private float EndValue {
            // Read when SetTweening builds the tween, after ShowText has moved the label, so the
            // rise is measured from the new spot.
            get => transform.localPosition.y + distance;
        }

        public Text textAmount;
        public float time;
        public float distance;

        private void Awake() {
            Instance = this;
        }

        private void SetTweening() {
            Sequence seq = DOTween.Sequence();
            seq.Append(transform.DOLocalMoveY(EndValue, time));
            // Inserted at time / 2 so the fade runs alongside the second half of the move, e.g.
            // time 1: move 0–1 s, fade 0.5–1 s.
            seq.Insert(time / 2, textAmount.DOFade(0, time / 2));
        }

        public void ShowText(Transform _spawnPos, int _amount) {
            textAmount.text = "+" + _amount.ToString();
            textAmount.DOFade(1, 0);
            transform.position = _spawnPos.position;
            SetTweening();
        }
    }
}
