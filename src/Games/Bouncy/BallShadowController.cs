/*
 * Keeps a shadow under the ball each late frame. It takes the ball's x on a fixed floor line at y
 * -8.5, with no rotation, and a scale that shrinks as the ball rises.
 */
using UnityEngine;

namespace H.Games.Bouncy {
    public class BallShadowController : MonoBehaviour {
        public GameObject ball;
        private float distance;

        private void LateUpdate() {
            transform.position = new Vector2(ball.transform.position.x, -8.5f);
            transform.rotation = Quaternion.Euler(Vector3.zero);

            // The 0.5 floor avoids dividing by zero; scale is 1.2 / distance, e.g. distance 1.2
            // gives 1 and 2.4 gives 0.5, and any distance under 0.6 hits the cap.
            distance = Vector2.Distance(ball.transform.position, transform.position);
            if (distance < 0.5f) {
                distance = 0.5f;
            }
            // A computed scale above 2 is capped at 2.
            if (1.2f / distance > 2f) {
                transform.localScale = new Vector2(2f, 2f);
            } else
                transform.localScale = new Vector2(1.2f / distance, 1.2f / distance);
        }
    }
}
