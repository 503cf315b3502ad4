/*
 * Turns stadium light animations on and off through two Animator bools, one for combo lights and
 * one for supercombo lights. Each bool is set by its own on event.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StadiumLightsController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction comboOn;
        UnityEngine.Events.UnityAction comboOff;
        UnityEngine.Events.UnityAction superComboOn;
        UnityEngine.Events.UnityAction superComboOff;

        private Animator animcontroller;

        private void Awake()
        {
            // The delegates are built in Awake, ahead of OnEnable, so the objects registered are
            // the same ones removed in OnDisable.
            comboOn = new UnityEngine.Events.UnityAction(OnComboLights);
            comboOff = new UnityEngine.Events.UnityAction(ComboLightsOff);
            superComboOn = new UnityEngine.Events.UnityAction(OnSupercomboLights);
            superComboOff = new UnityEngine.Events.UnityAction(SuperComboLightsOff);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.STADIUM_LIGHTS_COMBO_ON, comboOn);
            EventManager.StartListening(AnimationsEvents.STADIUM_LIGHTS_COMBO_OFF, comboOff);
            EventManager.StartListening(AnimationsEvents.STADIUM_LIGHTS_SUPERCOMBO_ON, superComboOn);
            EventManager.StartListening(AnimationsEvents.STADIUM_LIGHTS_SUPERCOMBO_OFF, superComboOff);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.STADIUM_LIGHTS_COMBO_ON, comboOn);
            EventManager.StopListening(AnimationsEvents.STADIUM_LIGHTS_COMBO_OFF, comboOff);
            EventManager.StopListening(AnimationsEvents.STADIUM_LIGHTS_SUPERCOMBO_ON, superComboOn);
            EventManager.StopListening(AnimationsEvents.STADIUM_LIGHTS_SUPERCOMBO_OFF, superComboOff);
        }

        void Start()
        {
            // Every handler uses this Animator, so light events must not arrive before Start.
            animcontroller = gameObject.GetComponent<Animator>();
        }

        void OnComboLights()
        {
            animcontroller.SetBool("light_combo", true);
        }

        void ComboLightsOff()
        {
            // Turning the combo lights off leaves the supercombo bool as it was.
            animcontroller.SetBool("light_combo", false);
        }

        void OnSupercomboLights()
        {
            animcontroller.SetBool("light_supercombo", true);
        }

        void SuperComboLightsOff()
        {
            // Ending a supercombo clears both bools, so the combo lights go off with it even
            // without a combo off event.
            animcontroller.SetBool("light_combo", false);
            animcontroller.SetBool("light_supercombo", false);
        }
    }
}
