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
                this.sfxEnabled = value;
                if (this.sfxMixer != null)
                {
                    this.sfxMixer.audioMixer.SetFloat(this.sfxMixer.name + "Volume", value ? 0f : -80f);
                }

                if (!value)
                {
                    this.sfxSources.ForEach(x => x.Stop());
                }
            }

            if (mode != AudioToggleMode.SFX)
            {
                this.musicEnabled = value;
                this.MusicSource.mute = !value;
            }

            if (this.OnChange != null)
            {
                this.OnChange();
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
                    return this.sfxEnabled;
                case AudioToggleMode.Music:
                    return this.musicEnabled;
                default:
                    return this.sfxEnabled && this.musicEnabled;
            }
        }

        public void PlaySFX(AudioClip clip)
        {
            this.PlaySFX(clip, 1f);
        }

        /// <summary>
        /// The source is returned even while SFX is off, then holding the clip without playing it.
        /// </summary>
        public AudioSource PlaySFX(AudioClip clip, float volume)
        {
            AudioSource source = this.sfxSources.Find(x => !x.isPlaying);
            if (source == null)
            {
                source = this.AddSource(this.sfxMixer);
                this.sfxSources.Add(source);
            }

            source.clip = clip;
            source.volume = volume;
            if (this.sfxEnabled)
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
            this.MusicSource.clip = clip;
            this.MusicSource.volume = 1f;
            this.MusicSource.Play();
            return this.MusicSource;
        }

        public void StopMusic()
        {
            this.MusicSource.Stop();
        }

        public AudioMixerGroup GetSfxMixer()
        {
            return this.sfxMixer;
        }

        public AudioMixerGroup GetMusicMixer()
        {
            return this.musicMixer;
        }

        private AudioSource MusicSource
        {
            get
            {
                if (this.musicSource == null)
                {
                    this.musicSource = this.AddSource(this.musicMixer);
                    this.musicSource.loop = true;
                    this.musicSource.mute = !this.musicEnabled;
                }

                return this.musicSource;
            }
        }

        private AudioSource AddSource(AudioMixerGroup mixer)
        {
            AudioSource source = this.gameObject.AddComponent<AudioSource>();
            source.outputAudioMixerGroup = mixer;
            return source;
        }
    }
}
