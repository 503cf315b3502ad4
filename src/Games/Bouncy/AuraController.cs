/*
 * Shows, hides and restarts an aura object driven by ball events. Start shows the aura and stop
 * hides it. A ball position switch restarts the aura only when it is already showing.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class AuraController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction startAura;
        UnityEngine.Events.UnityAction stopAura;
        UnityEngine.Events.UnityAction switchPos;
        public GameObject aura;

        private void Awake()
        {
            startAura = new UnityEngine.Events.UnityAction(StartAura);
            stopAura = new UnityEngine.Events.UnityAction(StopAura);
            switchPos = new UnityEngine.Events.UnityAction(SwitchPos);
        }

        void OnEnable()
        {
            EventManager.StartListening(BallEvents.START_AURA, startAura);
            EventManager.StartListening(BallEvents.STOP_AURA, stopAura);
            EventManager.StartListening(BallEvents.SWITCH_BALL_POSITION, switchPos);
        }

        void OnDisable()
        {
            EventManager.StopListening(BallEvents.START_AURA, startAura);
            EventManager.StopListening(BallEvents.STOP_AURA, stopAura);
            EventManager.StopListening(BallEvents.SWITCH_BALL_POSITION, switchPos);
        }

        void Start()
        {
            // The aura stays hidden at scene start until the first start event.
            aura.SetActive(false);
        }
        
        void StartAura()
        {
            // Turning the aura off before turning it on makes an active aura go through
            // deactivation and activation again, so whatever runs on activation starts over.
            aura.SetActive(false);
            aura.SetActive(true);
        }

        void StopAura()
        {
            aura.SetActive(false);
        }

        private void SwitchPos()
        {
            if (aura.activeSelf)
            {
                StopAura();
                StartAura();
            }
        }
    } 
}
