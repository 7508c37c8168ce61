// Stand-in for the Unity engine: UnityEngine.Video (VideoPlayer plays nothing; a played video ends after its length, raising loopPointReached) and UnityEngine.Playables.
using System;
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public enum VideoSource { VideoClip = 0, Url = 1 }
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoAudioOutputMode { None = 0, AudioSource = 1, Direct = 2, APIOnly = 3 }
    public enum VideoAspectRatio { NoScaling = 0, FitVertically = 1, FitHorizontally = 2, FitInside = 3, FitOutside = 4, Stretch = 5 }
    public enum VideoTimeSource { AudioDSPTimeSource = 0, GameTimeSource = 1 }
    public enum VideoTimeReference { Freerun = 0, InternalTime = 1, ExternalTime = 2 }

    public sealed partial class VideoClip : Object
    {
        public string originalPath { get; set; } = string.Empty;
        public ulong frameCount { get; set; }
        public double frameRate { get; set; } = 30.0;
        public double length { get { return frameRate > 0.0 ? frameCount / frameRate : 0.0; } }
        public uint width { get; set; }
        public uint height { get; set; }
        public ushort audioTrackCount { get; set; }
    }

    public sealed partial class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public delegate void ErrorEventHandler(VideoPlayer source, string message);
        public delegate void FrameReadyEventHandler(VideoPlayer source, long frameIdx);
        public delegate void TimeEventHandler(VideoPlayer source, double seconds);

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;
        public event EventHandler started;
        public event EventHandler frameDropped;
        public event ErrorEventHandler errorReceived;
        public event EventHandler seekCompleted;
        public event TimeEventHandler clockResyncOccurred;
        public event FrameReadyEventHandler frameReady;

        readonly Dictionary<ushort, bool> m_AudioTracks = new Dictionary<ushort, bool>();
        readonly Dictionary<ushort, AudioSource> m_AudioTargets = new Dictionary<ushort, AudioSource>();
        bool m_Prepared;
        bool m_PreparePending;
        bool m_Playing;
        bool m_Paused;
        bool m_StartedRaised;
        double m_PlayedBefore;
        float m_StartTime;

        public VideoSource source { get; set; }
        public string url { get; set; } = string.Empty;
        public VideoClip clip { get; set; }
        public VideoRenderMode renderMode { get; set; } = VideoRenderMode.CameraFarPlane;
        public Camera targetCamera { get; set; }
        public RenderTexture targetTexture { get; set; }
        public Renderer targetMaterialRenderer { get; set; }
        public string targetMaterialProperty { get; set; } = "_MainTex";
        public float targetCameraAlpha { get; set; } = 1f;
        public VideoAspectRatio aspectRatio { get; set; } = VideoAspectRatio.FitHorizontally;
        public VideoAudioOutputMode audioOutputMode { get; set; } = VideoAudioOutputMode.Direct;
        public VideoTimeSource timeSource { get; set; } = VideoTimeSource.GameTimeSource;
        public VideoTimeReference timeReference { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool isLooping { get; set; }
        public bool waitForFirstFrame { get; set; } = true;
        public bool skipOnDrop { get; set; } = true;
        public bool sendFrameReadyEvents { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        public double externalReferenceTime { get; set; }
        public bool canSetTime { get { return true; } }
        public bool canSetPlaybackSpeed { get { return true; } }
        public bool canStep { get { return true; } }
        public bool canSetSkipOnDrop { get { return true; } }
        public bool canSetTimeSource { get { return true; } }
        public ushort audioTrackCount { get { return clip != null ? clip.audioTrackCount : (ushort)0; } }
        public ushort controlledAudioTrackCount { get; set; }
        public static ushort controlledAudioTrackMaxCount { get { return 64; } }
        /// <summary>
        /// This returns whatever targetTexture holds, so it is null when no render texture is set,
        /// unlike Unity, where texture is the player's own internal texture holding the video
        /// content.
        /// </summary>
        public Texture texture { get { return targetTexture; } }
        public bool isPrepared { get { return m_Prepared; } }
        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public double clockTime { get { return time; } }

        // The stand-in does not decode: a clip gives its length, a url an unknown one (0).
        public double length { get { return source == VideoSource.VideoClip && clip != null ? clip.length : 0.0; } }
        public float frameRate { get { return clip != null ? (float)clip.frameRate : 30f; } }
        public ulong frameCount { get { return clip != null ? clip.frameCount : 0UL; } }
        public uint width { get { return clip != null ? clip.width : 0u; } }
        public uint height { get { return clip != null ? clip.height : 0u; } }

        double Elapsed { get { return m_Playing && !m_Paused ? m_PlayedBefore + (Time.time - m_StartTime) * playbackSpeed : m_PlayedBefore; } }

        public double time
        {
            get { return Math.Min(Elapsed, Math.Max(length, 0.0)); }
            set { m_PlayedBefore = Math.Max(0.0, value); m_StartTime = Time.time; }
        }

        public long frame
        {
            get { return (long)(time * frameRate); }
            set { time = frameRate > 0f ? value / (double)frameRate : 0.0; }
        }

        bool HasSource { get { return source == VideoSource.Url ? !string.IsNullOrEmpty(url) : clip != null; } }

        void WatchFrames()
        {
            VideoPlayerTicker t = gameObject.GetComponent<VideoPlayerTicker>();
            if (t == null)
            {
                t = gameObject.AddComponent<VideoPlayerTicker>();
                t.hideFlags = HideFlags.HideAndDontSave;
            }
            t.Watch(this);
        }

        public void Prepare()
        {
            if (m_Prepared || !HasSource) return;
            m_PreparePending = true;
            WatchFrames();
        }

        public void Play()
        {
            if (!HasSource) return;
            if (m_Paused)
            {
                m_Paused = false;
                m_StartTime = Time.time;
                return;
            }
            if (m_Playing) return;
            m_Playing = true;
            m_StartedRaised = false;
            m_PlayedBefore = 0.0;
            m_StartTime = Time.time;
            if (!m_Prepared) m_PreparePending = true;
            WatchFrames();
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_PlayedBefore = Elapsed;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Prepared = false;
            m_PreparePending = false;
            m_PlayedBefore = 0.0;
        }

        public void StepForward() { frame = frame + 1; }
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { m_AudioTracks[trackIndex] = enabled; }
        public bool IsAudioTrackEnabled(ushort trackIndex) { bool e; return !m_AudioTracks.TryGetValue(trackIndex, out e) || e; }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { m_AudioTargets[trackIndex] = source; }
        public AudioSource GetTargetAudioSource(ushort trackIndex) { AudioSource s; return m_AudioTargets.TryGetValue(trackIndex, out s) ? s : null; }
        /// <summary>
        /// The volume is dropped, and GetDirectAudioVolume always gives 1, unlike Unity, which
        /// keeps a volume for each track and returns the one that was set.
        /// </summary>
        public void SetDirectAudioVolume(ushort trackIndex, float volume) { }
        public float GetDirectAudioVolume(ushort trackIndex) { return 1f; }
        /// <summary>
        /// Muting is dropped, and GetDirectAudioMute always gives false, unlike Unity, which keeps
        /// the mute state of each track and returns it.
        /// </summary>
        public void SetDirectAudioMute(ushort trackIndex, bool mute) { }
        public bool GetDirectAudioMute(ushort trackIndex) { return false; }

        // Called once a frame while the player has something pending: finishes a prepare, then ends or loops the video.
        internal bool Tick()
        {
            if (m_Destroyed) return false;
            if (m_PreparePending)
            {
                m_PreparePending = false;
                m_Prepared = true;
                if (prepareCompleted != null) prepareCompleted(this);
                if (m_Playing) m_StartTime = Time.time;
                return m_Playing;
            }
            if (!m_Playing) return false;
            if (!m_StartedRaised)
            {
                m_StartedRaised = true;
                if (started != null) started(this);
            }
            if (m_Paused) return true;
            if (Elapsed < length) return true;
            if (loopPointReached != null) loopPointReached(this);
            if (isLooping)
            {
                m_PlayedBefore = 0.0;
                m_StartTime = Time.time;
                return true;
            }
            m_Playing = false;
            m_PlayedBefore = 0.0;
            return false;
        }
    }

    // Hidden helper that ticks the video players of its GameObject from the player loop.
    internal sealed class VideoPlayerTicker : MonoBehaviour
    {
        readonly List<VideoPlayer> m_Players = new List<VideoPlayer>();
        int m_WatchFrame;

        internal void Watch(VideoPlayer player)
        {
            if (!m_Players.Contains(player)) m_Players.Add(player);
            m_WatchFrame = Time.frameCount;
        }

        void Update()
        {
            for (int i = m_Players.Count - 1; i >= 0; i--)
            {
                VideoPlayer p = m_Players[i];
                if (p == null) { m_Players.RemoveAt(i); continue; }
                if (Time.frameCount == m_WatchFrame) continue;
                if (!p.Tick()) m_Players.RemoveAt(i);
            }
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused = 0, Playing = 1, Delayed = 2 }
    public enum DirectorWrapMode { Hold = 0, Loop = 1, None = 2 }
    public enum DirectorUpdateMode { DSPClock = 0, GameTime = 1, UnscaledGameTime = 2, Manual = 3 }

    public partial class PlayableAsset : ScriptableObject
    {
        public virtual double duration { get { return 0.0; } }
    }

    // Keeps its asset and play state; its time runs with the game time while playing.
    public partial class PlayableDirector : Behaviour
    {
        double m_TimeBefore;
        float m_StartTime;

        public event Action<PlayableDirector> played;
        public event Action<PlayableDirector> paused;
        public event Action<PlayableDirector> stopped;

        public PlayableAsset playableAsset { get; set; }
        public PlayState state { get; private set; } = PlayState.Paused;
        public DirectorWrapMode extrapolationMode { get; set; } = DirectorWrapMode.Hold;
        public DirectorUpdateMode timeUpdateMode { get; set; } = DirectorUpdateMode.GameTime;
        public bool playOnAwake { get; set; } = true;
        public double initialTime { get; set; }
        public double duration { get { return playableAsset != null ? playableAsset.duration : 0.0; } }

        public double time
        {
            // While playing, time keeps growing past duration, since this stub ignores
            // extrapolationMode and timeUpdateMode, unlike Unity, which holds at the end, loops or
            // stops by the wrap mode and takes its clock from the update mode.
            get { return state == PlayState.Playing ? m_TimeBefore + (Time.time - m_StartTime) : m_TimeBefore; }
            set { m_TimeBefore = value; m_StartTime = Time.time; }
        }

        public void Play()
        {
            m_StartTime = Time.time;
            state = PlayState.Playing;
            if (played != null) played(this);
        }

        public void Play(PlayableAsset asset) { playableAsset = asset; Play(); }
        public void Play(PlayableAsset asset, DirectorWrapMode mode) { extrapolationMode = mode; Play(asset); }

        public void Pause()
        {
            m_TimeBefore = time;
            state = PlayState.Paused;
            if (paused != null) paused(this);
        }

        public void Resume() { if (state != PlayState.Playing) Play(); }

        public void Stop()
        {
            m_TimeBefore = initialTime;
            state = PlayState.Paused;
            if (stopped != null) stopped(this);
        }

        /// <summary>
        /// Both do nothing here, unlike Unity, where Evaluate evaluates the playing graph at the
        /// current time and RebuildGraph discards the graph and builds a new one.
        /// </summary>
        public void Evaluate() { }
        public void RebuildGraph() { }
        public void SetGenericBinding(Object key, Object value) { m_Bindings[key] = value; }
        public Object GetGenericBinding(Object key) { Object v; return key != null && m_Bindings.TryGetValue(key, out v) ? v : null; }
        public void ClearGenericBinding(Object key) { if (key != null) m_Bindings.Remove(key); }

        readonly Dictionary<Object, Object> m_Bindings = new Dictionary<Object, Object>();
    }
}
