/*
 * Defines the sound effect kinds and the audio controller contract for effects, music, mixers and
 * toggling sound on or off.
 */
using H.Framework.Audio;
using UnityEngine;
using UnityEngine.Audio;
namespace H.Common
{
    public enum SFXType
    {
        OpenGame,
        Locked,
        NewMessage,
        OpenPopup,
        ToggleOn,
        ToggleOff,
        OpenWindow,
        CloseWindow,
        Tap,
        Spinner,
        Share
    }

    public interface IAudioController
    {
        /// <summary>
        /// Returns an int id, which the matching PlayTapUp call takes back as tapId.
        /// </summary>
        int PlayTapDown();
        void PlayTapUp(int tapId);
        void PlaySFX(SFXType type);
        AudioSource PlaySFX(AudioClip clip, float volume);
        AudioSource PlayMusic(AudioClip musicClip);
        void StopMusic();
        /// <summary>
        /// The mode picks sound effects, music or both, and isEnabled turns the chosen part on or
        /// off.
        /// </summary>
        void TurnAudioComponent(AudioToggleMode mode, bool isEnabled);
        bool GetAudioComponent(AudioToggleMode mode);
        AudioMixerGroup GetSfxMixer();
        AudioMixerGroup GetMusicMixer();
    }
}
