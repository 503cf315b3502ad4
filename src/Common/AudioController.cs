/*
 * Plays sound effects and music through the framework audio module. Inspector lists of effects are
 * indexed by type in Awake, and tap sounds are played as down/up pairs from a randomly chosen set,
 * with up sounds rate-limited. Effects with a delay are played from a coroutine. After each
 * sign-in, the saved on/off settings for effects and music are reapplied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using H.Internal;
using H.Framework.Audio;
using H.Framework;
using H.Internal.Save;

namespace H.Common
{
    // behaviour to handle sounds
    public class AudioController : MonoBehaviour, IAudioController
    {
        // information about sounds
        [System.Serializable]
        public class SFXInfo
        {
            public SFXType type;                        // type of sound clip
            public AudioClip clip;                      // sound clip
            public float volume;                        // volume of the clip
            /// <summary>
            /// Seconds before playback; counted in real time, so it still elapses when the time
            /// scale is 0.
            /// </summary>
            public float delay;                         // delay
        }

        [System.Serializable]
        public class TapSounds
        {
            public SFXInfo downSound; 
            public SFXInfo upSound; 
        }

        [SerializeField] private List<SFXInfo> sfxClips;                                // list of sfx clips
        /// <summary>
        /// Built in Awake from sfxClips; when two entries share a type, the later one wins.
        /// </summary>
        private Dictionary<SFXType, SFXInfo> sfxDictionary = null;                      // sfx clip dictionary

        public List<TapSounds> tapSounds;

        private float lastTapUpSoundTime = 0.0f;
        /// <summary>
        /// Minimum seconds between up sounds; with 0.2, after an up sound at 1.0 s, further ones
        /// before 1.2 s are silent.
        /// </summary>
        [SerializeField] private float tapUpSoundMinDelay = 0.2f;

        private void Awake()
        {
            // set settings saved in the local save
            HCommon.App.OnSignInCompleted += SetSavedAudioSettings;
            // build audio dictionaries
            BuildSFXDictionaries();
        }

        // build audio dictionaries
        private void BuildSFXDictionaries()
        {
            sfxDictionary = new Dictionary<SFXType, SFXInfo>();
            foreach (SFXInfo info in sfxClips)
                sfxDictionary[info.type] = info;
        }

        private void SetSavedAudioSettings()
        {
            SystemSettingsSave settings = HInternal.Save.GetSystemSettings();
            TurnAudioComponent(AudioToggleMode.SFX, settings.isSFXEnable);
            TurnAudioComponent(AudioToggleMode.Music, settings.isMusicEnable);
        }

        // get value enable/disable
        public bool GetAudioComponent(AudioToggleMode mode)
        {
            return HFramework.Audio.GetEnabled(mode);
        }

        public AudioSource PlayMusic(AudioClip musicClip)
        {
            return HFramework.Audio.PlayMusic(musicClip);
        }

        public void StopMusic()
        {
            HFramework.Audio.StopMusic();
        }

        public int PlayTapDown()
        {
            // Returns -1 when there are no sets, which PlayTapUp ignores.
            if (tapSounds.Count == 0)
                return -1;

            // The int overload excludes the upper bound: with 3 sets, the index is 0, 1 or 2. The
            // index is returned so the matching up sound can be played.
            int selectedTapSound = Random.Range(0, tapSounds.Count);
            PlaySFXClip(tapSounds[selectedTapSound].downSound);

            return selectedTapSound;
        }

        public void PlayTapUp(int tapId)
        {
            // Ignored when the id is out of range or the minimum delay since the last up sound has
            // not passed; down sounds are not limited.
            if (tapId >= 0 && tapSounds.Count > tapId && Time.time >= lastTapUpSoundTime + tapUpSoundMinDelay)
            {
                PlaySFXClip(tapSounds[tapId].upSound);
                lastTapUpSoundTime = Time.time;
            }
        }

        // play SFX by its type
        public void PlaySFX(SFXType type)
        {
            // the sound is missing
            if (!sfxDictionary.ContainsKey(type))
                return;

            PlaySFXClip(sfxDictionary[type]);
        }

        public void PlaySFXClip(SFXInfo clipInfo)
        {
            // A delay near zero plays at once; anything else waits in a coroutine, which stops if
            // this object is disabled or destroyed.
            if (Mathf.Approximately(clipInfo.delay, 0.0f))
                PlaySFX(clipInfo.clip, clipInfo.volume);
            else
                StartCoroutine(PlaySFXWithDelay(clipInfo.clip, clipInfo.volume, clipInfo.delay));
        }

        IEnumerator PlaySFXWithDelay(AudioClip clip, float volume, float delay)
        {
            yield return new WaitForSecondsRealtime(delay);
            PlaySFX(clip, volume);
        }

        // play SFX by its clip
        public AudioSource PlaySFX(AudioClip clip, float volume)
        {
            return HFramework.Audio.PlaySFX(clip, volume);
        }

        // turn on/off audio component
        public void TurnAudioComponent(AudioToggleMode mode, bool isEnabled)
        {
            HFramework.Audio.SetEnabled(mode, isEnabled);
        }

        public AudioMixerGroup GetSfxMixer()
        {
            return HFramework.Audio.GetSfxMixer();
        }

        public AudioMixerGroup GetMusicMixer()
        {
            return HFramework.Audio.GetMusicMixer();
        }

        private void OnDestroy()
        {
            // Skipped once GameController has flagged the application as quitting.
            if (!GameController.IsQuitting)
                HCommon.App.OnSignInCompleted -= SetSavedAudioSettings;
        }
    }
}
