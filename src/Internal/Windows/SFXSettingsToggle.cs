/*
 * Keeps a Toggle in step with the sound-effects setting. Start sets the toggle from the audio
 * system, and each change applies the new value and persists it.
 */
using H.Common;
using H.Internal.Save;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Toggle))]
    public class SFXSettingsToggle : MonoBehaviour
    {
       private void Start()
       {
           var isSFXEnabled = HCommon.Audio.GetSFXEnabled();
           var toggle = GetComponent<Toggle>();
           toggle.isOn = isSFXEnabled;
       }
       
       public void OnChangeStatus(bool isEnabled)
       {
           HCommon.Audio.TurnSFX(isEnabled);
           Save(isEnabled);
       }
       
       private void Save(bool isEnabled)
       {
           // Read-modify-write: only isSFXEnable changes, and every other system setting is
           // written back unchanged.
           var save = HInternal.Save.GetSystemSettings();
           save.isSFXEnable = isEnabled;
            
           HInternal.Save.SaveSystemSettings(save, false);
       }
       
    }
}
