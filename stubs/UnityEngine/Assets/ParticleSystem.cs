// Stand-in for UnityEngine.ParticleSystem (Unity can't be had here): it keeps whether it plays and
// the settings that src writes through its modules (start colour, emission rate, colour over
// lifetime); no particle is simulated or drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Play on awake is on by default, so a system counts as playing until it is stopped.
        /// Unity also restarts such a system when its object is activated again, which counts here
        /// as a play of a system that plays; after Stop only Play restarts it.
        /// </summary>
        private bool playing = true;

        private MinMaxGradient startColorValue = new MinMaxGradient(Color.white);
        private MinMaxCurve rateOverTimeValue = new MinMaxCurve(10f);
        private MinMaxGradient colorOverLifetimeValue = new MinMaxGradient(Color.white);

        /// <summary>
        /// How many times Play reached this system (directly or from a parent), or its object was
        /// activated while it plays.
        /// </summary>
        internal int playCount;

        /// <summary>Playing, on an active object.</summary>
        internal bool isPlaying
        {
            get { return this.playing && this.gameObject.activeInHierarchy; }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public ColorOverLifetimeModule colorOverLifetime
        {
            get { return new ColorOverLifetimeModule(this); }
        }

        /// <summary>Plays this system and the systems below it, as Unity's Play() does.</summary>
        public void Play()
        {
            foreach (ParticleSystem system in this.GetComponentsInChildren<ParticleSystem>(true))
            {
                system.playing = true;
                system.playCount++;
            }
        }

        /// <summary>Its object became active again: a system that plays starts anew, as on awake.</summary>
        internal void Activated()
        {
            if (this.playing)
            {
                this.playCount++;
            }
        }

        /// <summary>Stops this system and the systems below it.</summary>
        public void Stop()
        {
            foreach (ParticleSystem system in this.GetComponentsInChildren<ParticleSystem>(true))
            {
                system.playing = false;
            }
        }

        /// <summary>A view of the system's main settings; writes go to the system.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get { return this.system.startColorValue; }
                set { this.system.startColorValue = value; }
            }
        }

        /// <summary>A view of the system's emission settings; writes go to the system.</summary>
        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return this.system.rateOverTimeValue; }
                set { this.system.rateOverTimeValue = value; }
            }
        }

        /// <summary>A view of the system's colour-over-lifetime settings; writes go to the system.</summary>
        public struct ColorOverLifetimeModule
        {
            private readonly ParticleSystem system;

            internal ColorOverLifetimeModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient color
            {
                get { return this.system.colorOverLifetimeValue; }
                set { this.system.colorOverLifetimeValue = value; }
            }
        }

        /// <summary>A value that is a constant here (Unity also allows curves).</summary>
        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            internal float constant { get; private set; }
        }

        /// <summary>A colour that is a constant here (Unity also allows gradients).</summary>
        public struct MinMaxGradient
        {
            internal MinMaxGradient(Color color)
            {
                this.color = color;
            }

            internal Color color { get; private set; }
        }
    }
}
