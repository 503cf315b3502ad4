/*
 * Keeps a Toggle in step with the music setting. Start sets the toggle from the audio system's
 * current state, and each change both switches music and persists the flag.
 */
using H.Common;
using H.Internal.Save;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Toggle))]
    public class MusicSettingsToggle : MonoBehaviour
    {
        private void Start()
        {
            var isMusicEnabled = HCommon.Audio.GetMusicEnabled();

            var toggle = GetComponent<Toggle>();
            toggle.isOn = isMusicEnabled;
        }

        public void OnChangeStatus(bool isEnabled)
        {
            HCommon.Audio.TurnMusic(isEnabled);
            Save(isEnabled);
        }

        private void Save(bool isEnabled)
        {
            // Read-modify-write: only isMusicEnable changes, and every other setting in the save
            // is written back as read.
            var save = HInternal.Save.GetSystemSettings();
            save.isMusicEnable = isEnabled;
            
            HInternal.Save.SaveSystemSettings(save, false);
        }
    }
}
