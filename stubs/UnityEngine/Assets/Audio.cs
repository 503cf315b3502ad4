// Stand-in for UnityEngine.AudioSource, AudioClip and UnityEngine.Audio.AudioMixer and
// AudioMixerGroup (Unity can't be had here): a source keeps its clip and settings and whether it
// plays, over simulated unscaled time; nothing is heard. A mixer keeps its exposed parameters; a
// group's volume is the one named after it plus "Volume", in dB, and at -80 dB the group is silent.
namespace UnityEngine
{
    using UnityEngine.Audio;

    public sealed class AudioClip : Object
    {
        private readonly float seconds;

        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.seconds = length;
        }

        /// <summary>In seconds.</summary>
        public float length
        {
            get { return this.seconds; }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private AudioClip playedClip;
        private float volumeValue = 1f;
        private float pitchValue = 1f;
        private bool playing;

        /// <summary>Seconds of the clip played, as measured at positionTime (unscaled time).</summary>
        private float position;
        private float positionTime;

        /// <summary>How many times Play started the clip.</summary>
        internal int playCount;

        /// <summary>As in Unity, a new clip stops the one that plays.</summary>
        public AudioClip clip
        {
            get { return this.playedClip; }
            set
            {
                if (value != this.playedClip)
                {
                    this.playing = false;
                }

                this.playedClip = value;
            }
        }

        /// <summary>Kept within 0..1, as in Unity.</summary>
        public float volume
        {
            get { return this.volumeValue; }
            set { this.volumeValue = Mathf.Clamp01(value); }
        }

        /// <summary>Kept within -3..3, as in Unity; it changes how long the clip lasts.</summary>
        public float pitch
        {
            get { return this.pitchValue; }
            set
            {
                this.Advance();
                this.pitchValue = Mathf.Clamp(value, -3f, 3f);
            }
        }

        public bool mute { get; set; }

        public bool loop { get; set; }

        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>Playing, not muted, and its mixer group not turned down to silence.</summary>
        internal bool heard
        {
            get { return this.isPlaying && !this.mute && (this.outputAudioMixerGroup == null || !this.outputAudioMixerGroup.silent); }
        }

        /// <summary>
        /// True from Play until Stop, or until a clip that does not loop has run its length at its
        /// pitch in unscaled simulated time (audio ignores Time.timeScale).
        /// </summary>
        public bool isPlaying
        {
            get
            {
                this.Advance();
                return this.playing;
            }
        }

        /// <summary>
        /// Starts the clip from its beginning; with no clip, or on a disabled source, nothing
        /// plays, as in Unity.
        /// </summary>
        public void Play()
        {
            if (this.playedClip == null)
            {
                return;
            }

            if (!this.isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }

            this.playing = true;
            this.position = 0f;
            this.positionTime = Time.unscaledTime;
            this.playCount++;
        }

        public void Stop()
        {
            this.playing = false;
        }

        /// <summary>Unity's message: a disabled source stops.</summary>
        private void OnDisable()
        {
            this.playing = false;
        }

        /// <summary>Moves the play position up to now; a clip that does not loop ends at its length.</summary>
        private void Advance()
        {
            float now = Time.unscaledTime;
            if (this.playing && this.playedClip != null)
            {
                float length = this.playedClip.length;
                this.position += (now - this.positionTime) * Mathf.Abs(this.pitchValue);
                if (this.loop)
                {
                    this.position = length > 0f ? this.position % length : 0f;
                }
                else if (this.position >= length)
                {
                    this.playing = false;
                }
            }

            this.positionTime = now;
        }
    }
}

namespace UnityEngine.Audio
{
    using System.Collections.Generic;

    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        internal AudioMixer()
        {
        }

        public bool SetFloat(string name, float value)
        {
            this.exposed[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return this.exposed.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(string name, AudioMixer mixer)
        {
            this.name = name;
            this.audioMixer = mixer;
        }

        public AudioMixer audioMixer { get; private set; }

        internal bool silent
        {
            get
            {
                float volume;
                return this.audioMixer.GetFloat(this.name + "Volume", out volume) && volume <= -80f;
            }
        }
    }
}
