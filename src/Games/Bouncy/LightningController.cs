/*
 * Plays a lightning flash through this object's Animator each time CityBehaviour raises the
 * lightning event, which it does at night when a combo ends.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class LightningController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction lightning;
        private Animator animController;

        private void Awake()
        {
            lightning = new UnityEngine.Events.UnityAction(Lightning);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.LIGHTNING, lightning);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.LIGHTNING, lightning);
        }

        void Start()
        {
            animController = gameObject.GetComponent<Animator>();
        }

        private void Lightning()
        {
            // A trigger fires its transition once and then resets itself.
            animController.SetTrigger("lightning");
        }
    } 
}
