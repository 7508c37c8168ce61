// Stand-in for the Unity engine: AudioSource (keeps its state; plays nothing, isPlaying ends after the clip's length), AudioClip, AudioListener and UnityEngine.Audio's mixer (keeps its values; its groups, snapshots and exposed parameters come from its asset file, see LoadStandInData).
using System;
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }
    public enum AudioClipLoadType { DecompressOnLoad = 0, CompressedInMemory = 1, Streaming = 2 }
    public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
    public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, IT = 10, MOD = 12, MPEG = 13, OGGVORBIS = 14, S3M = 17, WAV = 20, XM = 21, XMA = 22, VAG = 23, AUDIOQUEUE = 24 }
    public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }

    public sealed partial class AudioClip : Object
    {
        float[] m_Data;

        AudioClip() { frequency = 44100; channels = 1; loadState = AudioDataLoadState.Loaded; }

        public int samples { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public AudioDataLoadState loadState { get; private set; }
        public AudioClipLoadType loadType { get; set; }
        public bool preloadAudioData { get; set; } = true;
        public bool loadInBackground { get; set; }
        public bool ambisonic { get { return false; } }
        public bool isReadyToPlay { get { return loadState == AudioDataLoadState.Loaded; } }

        /// <summary>
        /// The state becomes Loaded at once and true is returned, whatever loadInBackground says;
        /// in Unity a clip can report Loading while its data loads in the background.
        /// </summary>
        public bool LoadAudioData() { loadState = AudioDataLoadState.Loaded; return true; }
        public bool UnloadAudioData() { loadState = AudioDataLoadState.Unloaded; return true; }

        /// <summary>
        /// The stream argument is ignored, a channel count below 1 becomes 1, and lengthSamples and
        /// frequency are not checked; Unity throws when the length, channel count or frequency is
        /// not above zero.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = Math.Max(1, channels);
            c.frequency = frequency;
            c.m_Data = new float[lengthSamples * c.channels];
            return c;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            if (m_Data == null) { Array.Clear(data, 0, data.Length); return true; }
            for (int i = 0; i < data.Length; i++)
            {
                int j = offsetSamples * channels + i;
                data[i] = j < m_Data.Length ? m_Data[j] : 0f;
            }
            return true;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (m_Data == null) m_Data = new float[samples * channels];
            for (int i = 0; i < data.Length && offsetSamples * channels + i < m_Data.Length; i++) m_Data[offsetSamples * channels + i] = data[i];
            return true;
        }
    }

    public partial class AudioBehaviour : Behaviour { }

    // Playing is a clock: it ends when the clip's length (scaled by the pitch) has passed, unless it loops.
    public sealed partial class AudioSource : AudioBehaviour
    {
        bool m_Playing;
        bool m_Paused;
        float m_StartTime;
        float m_PlayedBefore;
        float m_OneShotEnd;
        float m_Pitch = 1f;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public float spread { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public float reverbZoneMix { get; set; } = 1f;
        public int priority { get; set; } = 128;
        public bool bypassEffects { get; set; }
        public bool bypassListenerEffects { get; set; }
        public bool bypassReverbZones { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool spatialize { get; set; }
        public AudioRolloffMode rolloffMode { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        public float pitch
        {
            get { return m_Pitch; }
            set
            {
                if (m_Playing && !m_Paused) { m_PlayedBefore = Elapsed; m_StartTime = Time.time; }
                m_Pitch = value;
            }
        }

        float Length { get { return clip != null ? clip.length : 0f; } }
        float Elapsed { get { return m_Playing && !m_Paused ? m_PlayedBefore + (Time.time - m_StartTime) * Math.Abs(m_Pitch) : m_PlayedBefore; } }

        void Settle()
        {
            if (m_Playing && !m_Paused && !loop && Elapsed >= Length)
            {
                m_Playing = false;
                m_PlayedBefore = 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                Settle();
                return (m_Playing && !m_Paused) || Time.time < m_OneShotEnd;
            }
        }

        /// <summary>
        /// Always false here; Unity reports true when the voice is virtualised.
        /// </summary>
        public bool isVirtual { get { return false; } }

        public float time
        {
            get
            {
                Settle();
                if (!m_Playing) return 0f;
                float t = Elapsed;
                return loop && Length > 0f ? t % Length : Math.Min(t, Length);
            }
            set
            {
                m_PlayedBefore = Math.Max(0f, value);
                m_StartTime = Time.time;
            }
        }

        public int timeSamples
        {
            get { return clip != null ? (int)(time * clip.frequency) : 0; }
            set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; }
        }

        public void Play()
        {
            m_Playing = clip != null;
            m_Paused = false;
            m_PlayedBefore = 0f;
            m_StartTime = Time.time;
        }

        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }

        public void PlayDelayed(float delay)
        {
            Play();
            m_PlayedBefore = -Math.Max(0f, delay) * Math.Abs(m_Pitch);
        }

        public void PlayScheduled(double time) { PlayDelayed((float)(time - AudioSettings.dspTime)); }
        /// <summary>
        /// Both scheduling setters do nothing here, while Unity moves the scheduled start or end of
        /// playback.
        /// </summary>
        public void SetScheduledStartTime(double time) { }
        public void SetScheduledEndTime(double time) { }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_PlayedBefore = 0f;
            m_OneShotEnd = 0f;
        }

        public void Pause()
        {
            if (!m_Playing || m_Paused) return;
            m_PlayedBefore = Elapsed;
            m_Paused = true;
        }

        public void UnPause()
        {
            if (!m_Paused) return;
            m_Paused = false;
            m_StartTime = Time.time;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        /// <summary>
        /// volumeScale is ignored and only an end time is kept, so isPlaying counts the one shot,
        /// but time and timeSamples do not.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            float end = Time.time + clip.length / Math.Max(0.01f, Math.Abs(m_Pitch));
            if (end > m_OneShotEnd) m_OneShotEnd = end;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }

        // As Unity: a "One shot audio" object at the point, destroyed when the clip has played.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            if (clip == null) return;
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.spatialBlend = 1f;
            source.volume = volume;
            source.Play();
            Destroy(go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
        }

        /// <summary>
        /// Fills the buffer with zeros, where Unity gives the samples currently playing;
        /// GetSpectrumData and AudioListener's two methods do the same.
        /// </summary>
        public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public sealed partial class AudioListener : AudioBehaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
        public AudioVelocityUpdateMode velocityUpdateMode { get; set; }

        public static void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
        public static void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
    }

    public enum AudioSpeakerMode { Raw = 0, Mono = 1, Stereo = 2, Quad = 3, Surround = 4, Mode5point1 = 5, Mode7point1 = 6, Prologic = 7 }

    public sealed partial class AudioSettings
    {
        /// <summary>
        /// Read from the real-time clock since startup, whereas Unity's dspTime comes from the
        /// audio system's own clock.
        /// </summary>
        public static double dspTime { get { return Time.realtimeSinceStartupAsDouble; } }
        public static int outputSampleRate { get; set; } = 48000;
        public static AudioSpeakerMode driverCapabilities { get { return AudioSpeakerMode.Stereo; } }
        public static AudioSpeakerMode speakerMode { get; set; } = AudioSpeakerMode.Stereo;
    }
}

namespace UnityEngine.Audio
{
    public enum AudioMixerUpdateMode { Normal = 0, UnscaledTime = 1 }

    public partial class AudioMixer : Object
    {
        internal readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
        internal readonly List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        // A mixer has its "Master" group and its "Snapshot", as a new mixer in Unity.
        internal AudioMixer()
        {
            AudioMixerGroup master = new AudioMixerGroup(this, "Master", "Master");
            m_Groups.Add(master);
            m_Snapshots.Add(new AudioMixerSnapshot(this, "Snapshot"));
            outputAudioMixerGroup = null;
        }

        // A mixer asset file (Resources/<name>.mixer) in the stand-in's plain text: one line each "group<TAB>Master/SFX",
        // "snapshot<TAB>Name" (the first one is where the mixer starts) and "exposed<TAB>BGM_VOLUME<TAB>0" (a parameter
        // with its value in dB; once a mixer names its exposed parameters, SetFloat/GetFloat of another name fail, as in Unity).
        internal void LoadStandInData(byte[] bytes)
        {
            List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
            foreach (string raw in System.Text.Encoding.UTF8.GetString(bytes).Split('\n'))
            {
                string[] f = raw.Trim().Split('\t');
                if (f.Length < 2 || f[0].StartsWith("#")) continue;
                if (f[0] == "group") m_Groups.Add(new AudioMixerGroup(this, f[1].Substring(f[1].LastIndexOf('/') + 1), f[1]));
                else if (f[0] == "snapshot") snapshots.Add(new AudioMixerSnapshot(this, f[1]));
                else if (f[0] == "exposed")
                {
                    float v = 0f;
                    if (f.Length > 2) float.TryParse(f[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v);
                    if (m_Exposed == null) m_Exposed = new HashSet<string>();
                    m_Exposed.Add(f[1]);
                    m_Values[f[1]] = v;
                }
            }
            if (snapshots.Count > 0)
            {
                m_Snapshots.Clear();
                m_Snapshots.AddRange(snapshots);
                currentSnapshot = snapshots[0];
            }
        }

        HashSet<string> m_Exposed;

        public AudioMixerGroup outputAudioMixerGroup { get; set; }
        public AudioMixerUpdateMode updateMode { get; set; }

        // Unity matches the sub path against each group's path ("Master/SFX"); an empty one matches every group.
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            List<AudioMixerGroup> r = new List<AudioMixerGroup>();
            foreach (AudioMixerGroup g in m_Groups)
                if (string.IsNullOrEmpty(subPath) || g.m_Path.IndexOf(subPath, StringComparison.OrdinalIgnoreCase) >= 0)
                    r.Add(g);
            return r.ToArray();
        }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            foreach (AudioMixerSnapshot s in m_Snapshots)
                if (s.name == name) return s;
            return null;
        }

        public bool SetFloat(string name, float value)
        {
            // Until a mixer asset names exposed parameters, any non-empty name is accepted and
            // stored; Unity fails for names that are not exposed.
            if (string.IsNullOrEmpty(name) || (m_Exposed != null && !m_Exposed.Contains(name))) return false;
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            if (name != null && m_Values.TryGetValue(name, out value)) return true;
            value = 0f;
            return false;
        }

        public bool ClearFloat(string name) { return name != null && m_Values.Remove(name); }

        /// <summary>
        /// Switches at once to the snapshot with the highest weight, with a tie going to the
        /// earlier one, while Unity blends the snapshots by their weights over timeToReach.
        /// </summary>
        public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach)
        {
            int best = -1;
            for (int i = 0; i < snapshots.Length && i < weights.Length; i++)
                if (snapshots[i] != null && (best < 0 || weights[i] > weights[best])) best = i;
            if (best >= 0) currentSnapshot = snapshots[best];
        }

        public AudioMixerSnapshot currentSnapshot { get; internal set; }
    }

    public partial class AudioMixerGroup : Object
    {
        internal string m_Path;

        internal AudioMixerGroup(AudioMixer mixer, string groupName, string path)
        {
            audioMixer = mixer;
            name = groupName;
            m_Path = path;
        }

        public AudioMixer audioMixer { get; private set; }
    }

    public partial class AudioMixerSnapshot : Object
    {
        internal AudioMixerSnapshot(AudioMixer mixer, string snapshotName)
        {
            audioMixer = mixer;
            name = snapshotName;
        }

        public AudioMixer audioMixer { get; private set; }

        /// <summary>
        /// The switch is immediate and timeToReach is ignored; Unity fades over that time.
        /// </summary>
        public void TransitionTo(float timeToReach)
        {
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }
}
