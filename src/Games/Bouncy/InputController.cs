/*
 * Turns a pointer press on this object into the ball-jump sequence by raising four events in a
 * fixed order.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class responsible for receiving user input and sending events
    /// </summary>
    public class InputController : MonoBehaviour, IPointerDownHandler
    {
        /// <summary>
        /// Set in Awake to the most recently awakened instance. Other code can use it to call
        /// SendJumpEvent without a pointer press.
        /// </summary>
        public static InputController Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            SendJumpEvent();
        }

        /// <summary>
        /// Listeners run in this order: the jump first, then the particle, touch and board resets.
        /// </summary>
        public void SendJumpEvent()
        {
            EventManager.TriggerEvent("BallJump");
            EventManager.TriggerEvent("PlayBallParticle");
            EventManager.TriggerEvent("ResetTouch");
            EventManager.TriggerEvent("BoardReset");
        }
    }
}
