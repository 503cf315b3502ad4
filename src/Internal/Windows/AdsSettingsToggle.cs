/*
 * Forces the attached Toggle off when the component starts; the status-change handler takes the
 * new value and ignores it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Toggle))]
    public class AdsSettingsToggle : MonoBehaviour
    {
        private void Start()
        {
            Toggle toggle = GetComponent<Toggle>();
            toggle.isOn = false;
        }

        public void OnChangeStatus(bool isEnabled)
        {
        }
    }
}
