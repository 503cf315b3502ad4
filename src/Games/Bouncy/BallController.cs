/*
 * Drives the ball's Rigidbody2D from global events. "BallJump" sets a fixed velocity and spin.
 * "SwitchBallPosition" mirrors x. "ReverseMovement" flips horizontal speed and spin. "RestartBall"
 * restores the values captured in Start. "ResetBallPos" moves the ball to the origin. "ScaleBall"
 * grows it by ScaleController.scaleMultiplier. The body is held Static from Start until the first
 * jump, which restores the type set in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    public class BallController : MonoBehaviour {

        private UnityAction jump;
        private UnityAction switchPosition;
        private UnityAction reverseMovement;
        private UnityAction restartBall;
        private UnityAction scaleBall;
        private UnityAction resetBallPos;

        private Rigidbody2D rb2D;
        private float offset;
        private float startSpeedX;
        private float startRotationSpeed;
        public float speedX, speedY;
        public float rotationSpeed;

        RigidbodyType2D targetRigidbodyType;

        //Calbacks
        private void Awake() {
            jump = new UnityAction(Jump);
            switchPosition = new UnityAction(SwitchPosition);
            reverseMovement = new UnityAction(ReverseMovement);
            restartBall = new UnityAction(RestartBall);
            scaleBall = new UnityAction(ScaleBall);
            resetBallPos = new UnityAction(ResetBallPos);
        }

        private void Start() {
            rb2D = gameObject.GetComponent<Rigidbody2D>();
            // Remembers the inspector body type so Jump can restore it after the Static hold
            // below.
            targetRigidbodyType = rb2D.bodyType;
            rb2D.bodyType = RigidbodyType2D.Static; // prevents from falling during setup
            // Captured after the inspector values load, so RestartBall can undo any number of
            // ReverseMovement flips.
            startSpeedX = speedX;
            startRotationSpeed = rotationSpeed;
        }

        private void OnEnable() {
            EventManager.StartListening("BallJump", jump);
            EventManager.StartListening("SwitchBallPosition", switchPosition);
            EventManager.StartListening("ReverseMovement", reverseMovement);
            EventManager.StartListening("RestartBall", restartBall);
            EventManager.StartListening("ScaleBall", scaleBall);
            EventManager.StartListening("ResetBallPos", resetBallPos);
        }

        private void OnDisable() {
            EventManager.StopListening("BallJump", jump);
            EventManager.StopListening("SwitchBallPosition", switchPosition);
            EventManager.StopListening("ReverseMovement", reverseMovement);
            EventManager.StopListening("RestartBall", restartBall);
            EventManager.StopListening("ScaleBall", scaleBall);
            EventManager.StopListening("ResetBallPos", resetBallPos);
        }

        //Functions
        private void Jump() {
            // A time scale of 0 means the game is paused, so jumps are ignored then.
            if (Time.timeScale == 0) {
                return;
            }

            if (rb2D.bodyType != targetRigidbodyType) {
                rb2D.bodyType = targetRigidbodyType;
            }
            
            // Velocity is replaced, not added to, so each jump gives the same arc however fast the
            // ball was falling; for a Rigidbody2D, angular velocity is in degrees per second.
            rb2D.velocity = new Vector2(speedX, speedY);
            rb2D.angularVelocity = rotationSpeed;
            // Emit jump sound
            SoundsController.Instance.AddForce();
        }

        private void SwitchPosition() {
            Vector2 newPos;
            int multiplier = -1;
            Vector2 currentPos = gameObject.transform.position;
            // Mirrors x and moves it 0.2 toward the centre, e.g. x = -3 gives (-3 + 0.2) * -1 =
            // 2.8 and x = 3 gives -2.8; x = 0 takes the else branch and becomes 0.2; y is kept.
            if (currentPos.x < 0) {
                newPos = new Vector2((currentPos.x + 0.2f) * multiplier, currentPos.y);
            } else {
                newPos = new Vector2((currentPos.x - 0.2f) * multiplier, currentPos.y);
            }
            gameObject.transform.position = newPos;
        }

        private void ReverseMovement() {
            // speedY is left alone, so only horizontal direction and spin direction flip.
            speedX *= -1;
            rotationSpeed *= -1;
        }

        private void RestartBall() {
            speedX = startSpeedX;
            rotationSpeed = startRotationSpeed;
        }

        private void ResetBallPos() {
            // The Vector2 converts to a Vector3 with z = 0.
            gameObject.transform.position = new Vector2(0, 0);
        }

        private void ScaleBall() {
            // Equals scale * (1 + multiplier) on x and y, compounding per call, e.g. multiplier
            // 0.1 turns 1 into 1.1, then 1.21; z is kept.
            transform.localScale = new Vector3(transform.localScale.x * 1 + transform.localScale.x * ScaleController.scaleMultiplier, transform.localScale.y * 1 + transform.localScale.y * ScaleController.scaleMultiplier,
               transform.localScale.z);
        }
    }
}
