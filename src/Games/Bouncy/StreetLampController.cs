/*
 * Switches a street lamp animation on and off through the "street_lamp" Animator bool.
 * NightController raises the on event five seconds after night starts and the off event when day
 * returns.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StreetLampController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction streetLampOn;
        UnityEngine.Events.UnityAction streetLampOff;

        private Animator animController;

        private void Awake()
        {
            // Built in Awake, ahead of OnEnable, so the same delegates are registered and later
            // removed.
            streetLampOn = new UnityEngine.Events.UnityAction(StreetLampOn);
            streetLampOff = new UnityEngine.Events.UnityAction(StreetLampOff);
        }

        void OnEnable()
        {
            EventManager.StartListening(CityEvents.STREET_LAMP_ON, streetLampOn);
            EventManager.StartListening(CityEvents.STREET_LAMP_OFF, streetLampOff);
        }
        
        void OnDisable()
        {
            EventManager.StopListening(CityEvents.STREET_LAMP_ON, streetLampOn);
            EventManager.StopListening(CityEvents.STREET_LAMP_OFF, streetLampOff);
        }

        void Start()
        {
            // The handlers use this Animator, so lamp events must not arrive before Start.
            animController = gameObject.GetComponent<Animator>();
        }

        private void StreetLampOn()
        {
            animController.SetBool("street_lamp", true);
        }

        private void StreetLampOff()
        {
            animController.SetBool("street_lamp", false);
        }
    } 
}
