/*
 * Drives the city light effects at night from the combo count, which it polls every frame. With no
 * combo it repeats the common light every commonDelay seconds. The first frame a combo reaches 1
 * or 3 raises the combo light or the super light once. When the combo falls back to zero, the
 * common light is raised at once and both lights are re-armed.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class LightsBehaviour : MonoBehaviour
    {
        bool triggerComboLight = true;
        bool triggerSuperLight = true;
        public float commonDelay;
        float startCommonDelay;
        float comboStatus;
        bool night;
        bool resetLight;

        void Start()
        {
            // commonDelay starts equal to this saved value, so the first night frame without a
            // combo fires the common light immediately.
            startCommonDelay = commonDelay;
        }

        void Update()
        {
            comboStatus = ComboPointsController.Instance.ComboStatus();
            night = CityBehaviour.Instance.itsNight;

            if (night)
            {
                if(comboStatus == 0)
                {
                    if (resetLight)
                    {
                        resetLight = false;
                        triggerComboLight = true;
                        triggerSuperLight = true;

                        EventManager.TriggerEvent(AnimationsEvents.CITY_COMON_LIGHT);
                    }
                    else
                    {
                        if (commonDelay >= startCommonDelay)
                        {
                            EventManager.TriggerEvent(AnimationsEvents.CITY_COMON_LIGHT);
                            commonDelay = 0;
                        }
                        else
                        {
                            commonDelay += Time.deltaTime;
                        }
                    }
                }
                
                if(comboStatus >=1 && triggerComboLight)
                {
                    triggerComboLight = false;
                    resetLight = true;

                    EventManager.TriggerEvent(AnimationsEvents.CITY_COMBO_LIGHT);
                }

                // A combo that jumps from 0 to 3 in one frame raises the combo light and then the
                // super light in that same frame.
                if (comboStatus >= 3 && triggerSuperLight)
                {
                    triggerSuperLight = false;
                    resetLight = true;

                    EventManager.TriggerEvent(AnimationsEvents.CITY_SUPER_LIGHT);
                }
            }
        }
    }
}
