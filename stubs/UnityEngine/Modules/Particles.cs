// Stand-in for the Unity engine: ParticleSystem (a plain object that keeps its settings and play state; emits no particles) and ParticleSystemRenderer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleSystemSimulationSpace { Local = 0, World = 1, Custom = 2 }
    public enum ParticleSystemScalingMode { Hierarchy = 0, Local = 1, Shape = 2 }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }
    public enum ParticleSystemRenderMode { Billboard = 0, Stretch = 1, HorizontalBillboard = 2, VerticalBillboard = 3, Mesh = 4, None = 5 }
    public enum ParticleSystemCurveMode { Constant = 0, Curve = 1, TwoCurves = 2, TwoConstants = 3 }
    public enum ParticleSystemGradientMode { Color = 0, Gradient = 1, TwoColors = 2, TwoGradients = 3, RandomColor = 4 }

    public sealed partial class ParticleSystem : Component
    {
        enum State { NotStarted, Playing, Paused, Stopped }

        State m_State = State.NotStarted;
        float m_StartTime;
        float m_PausedElapsed;
        int m_Emitted;
        internal List<Burst> m_Bursts = new List<Burst>();

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Vector3 startRotation3D { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float gravityModifier { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public int maxParticles { get; set; } = 1000;
        public ParticleSystemSimulationSpace simulationSpace { get; set; }
        public ParticleSystemScalingMode scalingMode { get; set; } = ParticleSystemScalingMode.Local;
        public uint randomSeed { get; set; }
        public bool useAutoRandomSeed { get; set; } = true;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // Settles the play-on-awake start and the end of a system that does not loop.
        void Refresh()
        {
            if (m_State == State.NotStarted && playOnAwake && gameObject != null && gameObject.activeInHierarchy)
            {
                m_State = State.Playing;
                m_StartTime = Time.time;
            }
            if (m_State == State.Playing && !loop && Elapsed >= startDelay + duration + startLifetime)
                m_State = State.Stopped;
        }

        float Elapsed
        {
            get
            {
                if (m_State == State.Paused) return m_PausedElapsed;
                if (m_State == State.Playing) return (Time.time - m_StartTime) * playbackSpeed;
                return 0f;
            }
        }

        public bool isPlaying { get { Refresh(); return m_State == State.Playing; } }
        public bool isPaused { get { Refresh(); return m_State == State.Paused; } }
        public bool isStopped { get { Refresh(); return m_State == State.Stopped || m_State == State.NotStarted; } }
        public bool isEmitting { get { Refresh(); return m_State == State.Playing && (loop || Elapsed < startDelay + duration); } }
        /// <summary>
        /// Counts only particles added by Emit or SetParticles, never any from the emission rate or
        /// bursts. It drops to 0 once the system is stopped, even by StopEmitting, whereas Unity
        /// keeps the existing particles until their lifetime ends.
        /// </summary>
        public int particleCount { get { Refresh(); return m_State == State.Stopped ? 0 : Math.Min(m_Emitted, maxParticles); } }

        public float time
        {
            get
            {
                Refresh();
                float t = Math.Max(0f, Elapsed - startDelay);
                return loop && duration > 0f ? t % duration : Math.Min(t, duration);
            }
            set
            {
                if (m_State == State.Paused) m_PausedElapsed = value + startDelay;
                else m_StartTime = Time.time - (value + startDelay) / Math.Max(1e-6f, playbackSpeed);
            }
        }

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            if (!withChildren || gameObject == null) { yield return this; yield break; }
            foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
                yield return ps;
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Refresh();
                if (ps.m_State == State.Paused)
                    ps.m_StartTime = Time.time - ps.m_PausedElapsed / Math.Max(1e-6f, ps.playbackSpeed);
                else if (ps.m_State != State.Playing)
                    ps.m_StartTime = Time.time;
                ps.m_State = State.Playing;
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Refresh();
                if (ps.m_State != State.Playing) continue;
                ps.m_PausedElapsed = ps.Elapsed;
                ps.m_State = State.Paused;
            }
        }

        public void Stop() { Stop(true, ParticleSystemStopBehavior.StopEmitting); }
        public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_State = State.Stopped;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear) ps.m_Emitted = 0;
            }
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) ps.m_Emitted = 0; }

        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }
        public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren, restart, true); }

        public void Simulate(float t, bool withChildren, bool restart, bool fixedTimeStep)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                float elapsed = restart ? t : ps.Elapsed + t;
                ps.m_PausedElapsed = elapsed;
                ps.m_State = State.Paused;
            }
        }

        public bool IsAlive() { return IsAlive(true); }

        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.Refresh();
                // A stopped system is never alive here, even right after StopEmitting, while in
                // Unity it stays alive as long as particles remain. A non-looping system ends
                // through Refresh after startDelay + duration + startLifetime, for example 0 + 5 +
                // 5 = 10 seconds with the defaults.
                if (ps.m_State == State.Playing || ps.m_State == State.Paused) return true;
            }
            return false;
        }

        public void Emit(int count) { m_Emitted += Math.Max(0, count); }
        /// <summary>
        /// Fills nothing and returns 0, while Unity copies the live particles into the array and
        /// returns their number.
        /// </summary>
        public int GetParticles(Particle[] particles) { return 0; }
        /// <summary>
        /// Sets only the count that particleCount reports; the particles' data is not kept.
        /// </summary>
        public void SetParticles(Particle[] particles, int size) { m_Emitted = size; }

        public partial struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public float startSize { get; set; }
            public Color32 startColor { get; set; }
            public float rotation { get; set; }
        }

        public partial struct Burst
        {
            public float time { get; set; }
            public short minCount { get; set; }
            public short maxCount { get; set; }
            public int cycleCount { get; set; }
            public float repeatInterval { get; set; }
            public MinMaxCurve count { get { return new MinMaxCurve(minCount, maxCount); } set { minCount = (short)value.constantMin; maxCount = (short)value.constantMax; } }

            public Burst(float time, short count) : this(time, count, count) { }

            public Burst(float time, short minCount, short maxCount) : this()
            {
                this.time = time;
                this.minCount = minCount;
                this.maxCount = maxCount;
                cycleCount = 1;
                repeatInterval = 0.01f;
            }
        }

        public partial struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }
            public float curveMultiplier { get; set; }
            public AnimationCurve curveMin { get; set; }
            public AnimationCurve curveMax { get; set; }
            public float constant { get { return constantMax; } set { constantMax = value; constantMin = value; } }
            public AnimationCurve curve { get { return curveMax; } set { curveMax = value; } }

            public MinMaxCurve(float constant) : this() { mode = ParticleSystemCurveMode.Constant; constantMin = constant; constantMax = constant; curveMultiplier = 1f; }
            public MinMaxCurve(float min, float max) : this() { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; curveMultiplier = 1f; }
            public MinMaxCurve(float multiplier, AnimationCurve curve) : this() { mode = ParticleSystemCurveMode.Curve; curveMultiplier = multiplier; curveMax = curve; }

            public float Evaluate(float time)
            {
                if (mode == ParticleSystemCurveMode.Curve && curveMax != null) return curveMax.Evaluate(time) * curveMultiplier;
                return constantMax;
            }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public partial struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }
            public Gradient gradientMin { get; set; }
            public Gradient gradientMax { get; set; }
            public Color color { get { return colorMax; } set { colorMax = value; colorMin = value; } }
            public Gradient gradient { get { return gradientMax; } set { gradientMax = value; } }

            public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMin = color; colorMax = color; }
            public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
            public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; gradientMax = gradient; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        // Unity's modules are views on their system: a copy of the struct still sets the system.
        public partial struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public float duration { get { return m_System.duration; } set { m_System.duration = value; } }
            public bool loop { get { return m_System.loop; } set { m_System.loop = value; } }
            public bool playOnAwake { get { return m_System.playOnAwake; } set { m_System.playOnAwake = value; } }
            /// <summary>
            /// Like the other MinMaxCurve setters of this module, this keeps only constantMax. A
            /// random range between two constants collapses to its upper value, and a value made
            /// with the curve constructor stores 0. Unity keeps the whole curve with its mode,
            /// while this getter always returns a single constant.
            /// </summary>
            public MinMaxCurve startDelay { get { return m_System.startDelay; } set { m_System.startDelay = value.constantMax; } }
            public float startDelayMultiplier { get { return m_System.startDelay; } set { m_System.startDelay = value; } }
            public MinMaxCurve startLifetime { get { return m_System.startLifetime; } set { m_System.startLifetime = value.constantMax; } }
            public float startLifetimeMultiplier { get { return m_System.startLifetime; } set { m_System.startLifetime = value; } }
            public MinMaxCurve startSpeed { get { return m_System.startSpeed; } set { m_System.startSpeed = value.constantMax; } }
            public float startSpeedMultiplier { get { return m_System.startSpeed; } set { m_System.startSpeed = value; } }
            public MinMaxCurve startSize { get { return m_System.startSize; } set { m_System.startSize = value.constantMax; } }
            public float startSizeMultiplier { get { return m_System.startSize; } set { m_System.startSize = value; } }
            public MinMaxCurve startRotation { get { return m_System.startRotation; } set { m_System.startRotation = value.constantMax; } }
            /// <summary>
            /// Keeps only colorMax, so a two-color range becomes its second color and a gradient
            /// stores the colorMax that the gradient constructor leaves at its default; Unity keeps
            /// the whole gradient.
            /// </summary>
            public MinMaxGradient startColor { get { return m_System.startColor; } set { m_System.startColor = value.colorMax; } }
            public MinMaxCurve gravityModifier { get { return m_System.gravityModifier; } set { m_System.gravityModifier = value.constantMax; } }
            public float simulationSpeed { get { return m_System.playbackSpeed; } set { m_System.playbackSpeed = value; } }
            public int maxParticles { get { return m_System.maxParticles; } set { m_System.maxParticles = value; } }
            public ParticleSystemSimulationSpace simulationSpace { get { return m_System.simulationSpace; } set { m_System.simulationSpace = value; } }
            public ParticleSystemScalingMode scalingMode { get { return m_System.scalingMode; } set { m_System.scalingMode = value; } }
        }

        public partial struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.enableEmission; } set { m_System.enableEmission = value; } }
            public MinMaxCurve rateOverTime { get { return m_System.emissionRate; } set { m_System.emissionRate = value.constantMax; } }
            public float rateOverTimeMultiplier { get { return m_System.emissionRate; } set { m_System.emissionRate = value; } }
            public MinMaxCurve rate { get { return rateOverTime; } set { rateOverTime = value; } }
            public int burstCount { get { return m_System.m_Bursts.Count; } set { while (m_System.m_Bursts.Count < value) m_System.m_Bursts.Add(new Burst(0f, 30)); if (value < m_System.m_Bursts.Count) m_System.m_Bursts.RemoveRange(value, m_System.m_Bursts.Count - value); } }

            public int GetBursts(Burst[] bursts)
            {
                int n = Math.Min(bursts.Length, m_System.m_Bursts.Count);
                for (int i = 0; i < n; i++) bursts[i] = m_System.m_Bursts[i];
                return n;
            }

            public void SetBursts(Burst[] bursts) { SetBursts(bursts, bursts.Length); }
            public void SetBursts(Burst[] bursts, int size) { m_System.m_Bursts.Clear(); for (int i = 0; i < size; i++) m_System.m_Bursts.Add(bursts[i]); }
            public Burst GetBurst(int index) { return m_System.m_Bursts[index]; }
            public void SetBurst(int index, Burst burst) { m_System.m_Bursts[index] = burst; }
        }
    }

    public sealed partial class ParticleSystemRenderer : Renderer
    {
        public ParticleSystemRenderMode renderMode { get; set; }
        public Mesh mesh { get; set; }
        public float maxParticleSize { get; set; } = 0.5f;
        public float minParticleSize { get; set; }
        public float sortingFudge { get; set; }
        public float lengthScale { get; set; } = 2f;
        public float velocityScale { get; set; }
        public float cameraVelocityScale { get; set; }
        public Vector3 pivot { get; set; }
        public Material trailMaterial { get; set; }
    }
}
