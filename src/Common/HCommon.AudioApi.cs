using H.Framework.Audio;
using UnityEngine;
using UnityEngine.Audio;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Access Audio api using Audio object.
        /// </summary>
        public static class Audio
        {
            /// <summary>
            /// Created lazily by InitAudio; null until the first Audio call.
            /// </summary>
            private static IAudioController audioController;

            private static IAudioController AudioController
            {
                get
                {
                    // Every member call goes through here, so the controller is found or created
                    // on demand.
                    InitAudio();
                    return audioController;
                }
            }

            /// <summary>
            /// Play tap down SFX.
            /// </summary>
            /// <returns>
            /// Unique id of tap. Must pass it when calling Tap Up.
            /// </returns>
            public static int PlayTapDown()
            {
                // Keep the returned id; PlayTapUp needs it to stop this particular tap sound.
                return AudioController.PlayTapDown();
            }
            
            /// <summary>
            /// Stop playing tap SFX.
            /// </summary>
            /// <param name="tapId">Id of tap (assigned by TapDown)</param>
            public static void PlayTapUp(int tapId)
            {
                // Pass the id from PlayTapDown; a different id targets a different tap.
                AudioController.PlayTapUp(tapId);
            }

            /// <summary>
            /// Play SFX based on SFXtype.
            /// </summary>
            /// <param name="type"></param>
            public static void PlaySFX(SFXType type)
            {
                AudioController.PlaySFX(type);
            }

            /// <summary>
            /// Play SFX and returns AudioSource.
            /// </summary>
            /// <param name="clip">AudioClip</param>
            public static AudioSource PlaySFX(AudioClip clip)
            {
                // Same as the overload with volume, using full volume 1f.
                return AudioController.PlaySFX(clip, 1f);
            }

            /// <summary>
            /// Play SFX and returns AudioSource.
            /// </summary>
            /// <param name="clip">AudioClip</param>
            /// <param name="volume">float (0.0 - 1.0)</param>
            public static AudioSource PlaySFX(AudioClip clip, float volume)
            {
                // Volume is passed through unchanged, with no clamping here; keep it within 0 to
                // 1.
                return AudioController.PlaySFX(clip, volume);
            }

            /// <summary>
            /// Plays music and returns AudioSource.
            /// </summary>
            /// <param name="music">AudioClip</param>
            public static AudioSource PlayMusic(AudioClip music)
            {
                return AudioController.PlayMusic(music);
            }

            /// <summary>
            /// Stops playing music.
            /// </summary>
            public static void StopMusic()
            {
                AudioController.StopMusic();
            }

            /// <summary>
            /// Turns music on or off.
            /// </summary>
            /// <param name="isEnabled">True/False one is on or off</param>
            public static void TurnMusic(bool isEnabled)
            {
                // Only the music channel is toggled; SFX keeps its state.
                AudioController.TurnAudioComponent(AudioToggleMode.Music, isEnabled);
            }

            /// <summary>
            /// Turns SFX on or off.
            /// </summary>
            /// <param name="isEnabled">True/False one is on or off</param>
            public static void TurnSFX(bool isEnabled)
            {
                AudioController.TurnAudioComponent(AudioToggleMode.SFX, isEnabled);
            }

            /// <summary>
            /// Turns both music and SFX on or off.
            /// </summary>
            /// <param name="isEnabled">True/False one is on or off</param>
            public static void TurnAudio(bool isEnabled)
            {
                // Both toggles the music and SFX channels together in one call.
                AudioController.TurnAudioComponent(AudioToggleMode.Both, isEnabled);
            }

            /// <summary>
            /// Return if music is enabled or not.
            /// </summary>
            public static bool GetMusicEnabled()
            {
                return AudioController.GetAudioComponent(AudioToggleMode.Music);
            }

            /// <summary>
            /// Return if SFX is enabled or not.
            /// </summary>
            public static bool GetSFXEnabled()
            {
                return AudioController.GetAudioComponent(AudioToggleMode.SFX);
            }

            /// <summary>
            /// Return if audio is enabled or not.
            /// </summary>
            public static bool GetAudioEnabled()
            {
                // Reads the Both mode as the controller reports it; how Both combines the two
                // channels is decided there.
                return AudioController.GetAudioComponent(AudioToggleMode.Both);
            }

            /// <summary>
            /// Return SFX mixer
            /// </summary>
            public static AudioMixerGroup GetSfxMixer()
            {
                return AudioController.GetSfxMixer();
            }

            /// <summary>
            /// Return music mixer
            /// </summary>
            public static AudioMixerGroup GetMusicMixer()
            {
                return AudioController.GetMusicMixer();
            }

            /// <summary>
            /// Internal so other HCommon parts can force creation early; safe to call repeatedly
            /// since it only acts while the field is null.
            /// </summary>
            internal static void InitAudio()
            {
                // An existing controller in the scene is preferred so two AudioControllers never
                // coexist through this path.
                if (audioController == null)
                    audioController = GameObjectHelper.FindController<IAudioController, MockAudioController, AudioController>();
                // Created under the name "AudioController" only when the search found nothing.
                if (audioController == null)
                    audioController = GameObjectHelper.AddController<IAudioController, MockAudioController, AudioController>("AudioController", true);
            }
        }
    }
}
