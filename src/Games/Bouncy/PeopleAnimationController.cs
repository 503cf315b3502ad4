/*
 * Switches the city crowd's combo and super combo animations by setting two Animator bools from
 * their start and stop events. Each event sets exactly one bool, so the two states are independent
 * of each other.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class PeopleAnimationController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction comboStart;
        UnityEngine.Events.UnityAction comboStop;
        UnityEngine.Events.UnityAction superComboStart;
        UnityEngine.Events.UnityAction superComboStop;

        private Animator animController;

        /// <summary>
        /// The delegates are built in Awake, which runs before OnEnable, so the same objects are
        /// registered here and removed in OnDisable.
        /// </summary>
        private void Awake()
        {
            comboStart = new UnityEngine.Events.UnityAction(CityComboAnimationStart);
            comboStop = new UnityEngine.Events.UnityAction(CityComboAnimationStop);
            superComboStart = new UnityEngine.Events.UnityAction(CitySuperComboAnimationStart);
            superComboStop = new UnityEngine.Events.UnityAction(CitySuperComboAnimationStop);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.CITY_COMBO_START, comboStart);
            EventManager.StartListening(AnimationsEvents.CITY_COMBO_STOP, comboStop);
            EventManager.StartListening(AnimationsEvents.CITY_SUPER_COMBO_START, superComboStart);
            EventManager.StartListening(AnimationsEvents.CITY_SUPER_COMBO_STOP, superComboStop);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.CITY_COMBO_START, comboStart);
            EventManager.StopListening(AnimationsEvents.CITY_COMBO_STOP, comboStop);
            EventManager.StopListening(AnimationsEvents.CITY_SUPER_COMBO_START, superComboStart);
            EventManager.StopListening(AnimationsEvents.CITY_SUPER_COMBO_STOP, superComboStop);
        }

        void Start()
        {
            // The Animator is read in Start, so the handlers rely on Start having run before any
            // event arrives.
            animController = gameObject.GetComponent<Animator>();
        }

        private void CityComboAnimationStart()
        {
            animController.SetBool("combo", true);
        }

        private void CityComboAnimationStop()
        {
            // Stopping a combo clears only the combo bool and leaves superCombo as it was. The
            // super combo stop event is needed to clear that bool.
            animController.SetBool("combo", false);
        }

        private void CitySuperComboAnimationStart()
        {
            animController.SetBool("superCombo", true);
        }

        private void CitySuperComboAnimationStop()
        {
            animController.SetBool("superCombo", false);
        }
    } 
}
