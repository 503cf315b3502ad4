using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;

namespace H.Framework.Audio
{
    /// <summary>
    /// Plays the app's music on one looping source and its sound effects on sources reused once
    /// they are done, each routed to its mixer group. Turning SFX off turns the SFX group's exposed
    /// volume (its name + "Volume") down to -80 dB, which silences every source routed to it, the
    /// scenes' too, and stops the effects that play and keeps new ones silent; turning music off
    /// mutes the music, which goes on underneath so that turning it back on resumes it. The
    /// switches live only here: the settings save keeps them.
    /// </summary>
    public class AudioModule : MonoBehaviour
    {
        [SerializeField] private AudioMixerGroup sfxMixer;
        [SerializeField] private AudioMixerGroup musicMixer;

        private readonly List<AudioSource> sfxSources = new List<AudioSource>();
        private AudioSource musicSource;
        private bool sfxEnabled = true;
        private bool musicEnabled = true;

        public UnityAction OnChange { get; set; }

        /// <summary>
        /// Both sets the two switches together.
        /// </summary>
        public void SetModeValue(AudioToggleMode mode, bool value)
        {
            if (mode != AudioToggleMode.Music)
            {
                sfxEnabled = value;
                if (sfxMixer != null)
                {
                    sfxMixer.audioMixer.SetFloat(sfxMixer.name + "Volume", value ? 0f : -80f);
                }

                if (!value)
                {
                    sfxSources.ForEach(x => x.Stop());
                }
            }

            if (mode != AudioToggleMode.SFX)
            {
                musicEnabled = value;
                MusicSource.mute = !value;
            }

            if (OnChange != null)
            {
                OnChange();
            }
        }

        /// <summary>
        /// Both is on only while SFX and music are both on.
        /// </summary>
        public bool GetModeValue(AudioToggleMode mode)
        {
            switch (mode)
            {
                case AudioToggleMode.SFX:
                    return sfxEnabled;
                case AudioToggleMode.Music:
                    return musicEnabled;
                default:
                    return sfxEnabled && musicEnabled;
            }
        }

        public void PlaySFX(AudioClip clip)
        {
            PlaySFX(clip, 1f);
        }

        /// <summary>
        /// The source is returned even while SFX is off, then holding the clip without playing it.
        /// </summary>
        public AudioSource PlaySFX(AudioClip clip, float volume)
        {
            AudioSource source = sfxSources.Find(x => !x.isPlaying);
            if (source == null)
            {
                source = AddSource(sfxMixer);
                sfxSources.Add(source);
            }

            source.clip = clip;
            source.volume = volume;
            if (sfxEnabled)
            {
                source.Play();
            }

            return source;
        }

        /// <summary>
        /// Starts the clip from its beginning, looping at full volume; the source is reused, so a volume
        /// that a caller set for the last track does not carry over.
        /// </summary>
        public AudioSource PlayMusic(AudioClip clip)
        {
            MusicSource.clip = clip;
            MusicSource.volume = 1f;
            MusicSource.Play();
            return MusicSource;
        }

        public void StopMusic()
        {
            MusicSource.Stop();
        }

        public AudioMixerGroup GetSfxMixer()
        {
            return sfxMixer;
        }

        public AudioMixerGroup GetMusicMixer()
        {
            return musicMixer;
        }

        private AudioSource MusicSource
        {
            get
            {
                if (musicSource == null)
                {
                    musicSource = AddSource(musicMixer);
                    musicSource.loop = true;
                    musicSource.mute = !musicEnabled;
                }

                return musicSource;
            }
        }

        private AudioSource AddSource(AudioMixerGroup mixer)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            source.outputAudioMixerGroup = mixer;
            return source;
        }
    }
}
