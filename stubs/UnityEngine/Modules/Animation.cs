// Stand-in for the Unity engine: legacy Animation (states keep time, speed, weight; their time runs with the game time), AnimationClip, AnimationEvent, WrapMode and the Animator (keeps parameters and the state played).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
        Default = 0,
        ClampForever = 8,
        Clamp = 1
    }

    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1, BasedOnClipBounds = 2, BasedOnUserBounds = 3 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, CullUpdateTransforms = 1, CullCompletely = 2, BasedOnRenderers = 1 }
    public enum AnimatorUpdateMode { Normal = 0, AnimatePhysics = 1, UnscaledTime = 2 }

    public partial class Motion : Object
    {
        public virtual float averageDuration { get { return 0f; } }
        public bool isLooping { get; set; }
    }

    public sealed partial class AnimationClip : Motion
    {
        readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
        Bounds m_LocalBounds;

        public AnimationClip() { frameRate = 30f; }

        public float length { get; set; }
        public float frameRate { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public bool empty { get { return length <= 0f; } }
        /// <summary>
        /// Always false here; Unity reports true for humanoid clips.
        /// </summary>
        public bool humanMotion { get { return false; } }
        public Bounds localBounds { get { return m_LocalBounds; } set { m_LocalBounds = value; } }
        public override float averageDuration { get { return length; } }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events.Clear(); if (value != null) m_Events.AddRange(value); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt == null) throw new ArgumentNullException("evt");
            m_Events.Add(evt);
            m_Events.Sort((a, b) => a.time.CompareTo(b.time));
        }

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // Only the clip's length grows, to the time of the curve's last key, so keys at 0 and
            // 2.5 on a clip of length 1 give length 2.5; the curve itself is not kept, while Unity
            // stores it and animates the property with it.
            if (curve != null && curve.length > 0) length = Math.Max(length, curve[curve.length - 1].time);
        }

        public void ClearCurves() { length = 0f; }
        public void EnsureQuaternionContinuity() { }
        /// <summary>
        /// Empty here; Unity poses the GameObject as the clip stands at the given time.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) { }
    }

    public sealed partial class AnimationEvent
    {
        public AnimationEvent() { functionName = string.Empty; stringParameter = string.Empty; }

        public string stringParameter { get; set; }
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
        public string functionName { get; set; }
        public float time { get; set; }
        public SendMessageOptions messageOptions { get; set; }
        public AnimationState animationState { get; internal set; }
        public bool isFiredByLegacy { get { return animationState != null; } }
        public bool isFiredByAnimator { get { return false; } }
    }

    public partial class TrackedReference
    {
        public static implicit operator bool(TrackedReference exists) { return !ReferenceEquals(exists, null); }
    }

    // A state's time runs with Time.time from the moment it was set, scaled by its speed, while it is enabled.
    public sealed partial class AnimationState : TrackedReference
    {
        internal Animation m_Owner;
        float m_BaseTime;
        float m_RefTime;
        float m_Speed = 1f;
        bool m_Enabled;
        WrapMode m_WrapMode;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner;
            this.clip = clip;
            this.name = name;
            m_WrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
            weight = 0f;
        }

        internal AnimationState CopyFor(Animation owner)
        {
            AnimationState s = new AnimationState(owner, clip, name);
            s.m_BaseTime = m_BaseTime; s.m_RefTime = m_RefTime; s.m_Speed = m_Speed; s.m_Enabled = m_Enabled; s.m_WrapMode = m_WrapMode;
            s.weight = weight; s.layer = layer; s.blendMode = blendMode;
            return s;
        }

        static float Now { get { return Time.time; } }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float weight { get; set; }
        public int layer { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        public WrapMode wrapMode
        {
            get { return m_WrapMode != WrapMode.Default ? m_WrapMode : (m_Owner != null ? m_Owner.wrapMode : WrapMode.Default); }
            set { m_WrapMode = value; }
        }

        float RawTime { get { return m_Enabled ? m_BaseTime + (Now - m_RefTime) * m_Speed : m_BaseTime; } }

        public float time
        {
            get
            {
                float t = RawTime;
                // The stop happens when time is read: a Once state of length 2, read 2.5 seconds
                // after Start, stops, loses its weight and reads 0. Unity ends such a state in its
                // animation update, with no read needed.
                if (wrapMode == WrapMode.Once && t >= length && m_Enabled && length >= 0f && m_Speed > 0f)
                {
                    Stop();
                    return 0f;
                }
                return t;
            }
            set { m_BaseTime = value; m_RefTime = Now; }
        }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_BaseTime = RawTime; m_RefTime = Now; m_Speed = value; }
        }

        public float normalizedSpeed
        {
            get { return length > 0f ? m_Speed / length : 0f; }
            set { speed = value * length; }
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_BaseTime = RawTime;
                m_RefTime = Now;
                m_Enabled = value;
            }
        }

        internal void Start(float fromTime)
        {
            m_BaseTime = fromTime;
            m_RefTime = Now;
            m_Enabled = true;
            weight = 1f;
        }

        internal void Stop()
        {
            m_Enabled = false;
            m_BaseTime = 0f;
            m_RefTime = Now;
            weight = 0f;
        }

        // Still running: enabled, and not past its end when it plays once.
        internal bool IsRunning
        {
            get
            {
                if (!m_Enabled) return false;
                WrapMode w = wrapMode;
                if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return true;
                return RawTime < length || (length == 0f && RawTime == 0f);
            }
        }

        /// <summary>
        /// Mixing transforms are ignored, so a state always covers the whole hierarchy; Unity
        /// limits the state to the given transforms.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
    }

    public sealed partial class Animation : Behaviour, IEnumerable
    {
        List<AnimationState> m_States = new List<AnimationState>();
        int m_StatesOwnerId;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public Bounds localBounds { get; set; }

        // A copied component (Instantiate) gets states of its own.
        List<AnimationState> States
        {
            get
            {
                if (m_StatesOwnerId != GetInstanceID())
                {
                    List<AnimationState> own = new List<AnimationState>();
                    foreach (AnimationState s in m_States) own.Add(s.CopyFor(this));
                    m_States = own;
                    m_StatesOwnerId = GetInstanceID();
                }
                if (clip != null && !m_States.Exists(s => s.name == clip.name)) m_States.Add(new AnimationState(this, clip, clip.name));
                return m_States;
            }
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in States)
                if (s.name == name) return s;
            return null;
        }

        public AnimationState this[string name]
        {
            get { return Find(name); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States)
                    if (s.IsRunning) return true;
                return false;
            }
        }

        public int GetClipCount() { return States.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            List<AnimationState> states = States;
            AnimationState old = Find(newName);
            if (old != null) states.Remove(old);
            states.Add(new AnimationState(this, clip, newName));
        }

        /// <summary>
        /// The frame range and loop frame are ignored and the whole clip is added; Unity makes a
        /// new clip from frames firstFrame to lastFrame.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame) { AddClip(clip, newName); }
        public void AddClip(AnimationClip clip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(clip, newName); }

        public void RemoveClip(AnimationClip clip) { States.RemoveAll(s => s.clip == clip); }
        public void RemoveClip(string clipName) { States.RemoveAll(s => s.name == clipName); }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = Find(name);
            return s != null ? s.clip : null;
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.IsRunning;
        }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            List<AnimationState> states = States;
            AnimationState target = Find(animation);
            if (target == null) return false;
            foreach (AnimationState s in states)
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) s.Stop();
            target.Start(target.enabled ? target.time : 0f);
            return true;
        }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
        public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
        /// <summary>
        /// fadeLength is ignored: the state jumps to full weight and the others stop at once, where
        /// Unity fades the weights over fadeLength.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
        public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState s = Find(animation);
            if (s == null) return;
            if (!s.enabled) s.Start(0f);
            // The weight is set at once; Unity moves it toward targetWeight over fadeLength.
            s.weight = targetWeight;
        }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }

        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            // The queue mode is ignored and the animation plays now, returning its own state;
            // Unity plays a copy of the state once the others finish and returns that copy.
            Play(animation, mode);
            return Find(animation);
        }

        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

        public void Stop() { foreach (AnimationState s in States) s.Stop(); }

        public void Stop(string name)
        {
            AnimationState s = Find(name);
            if (s != null) s.Stop();
        }

        public void Rewind() { foreach (AnimationState s in States) s.time = 0f; }

        public void Rewind(string name)
        {
            AnimationState s = Find(name);
            if (s != null) s.time = 0f;
        }

        /// <summary>
        /// Empty here; Unity's Sample poses the object from the current states at once.
        /// </summary>
        public void Sample() { }
        public void SyncLayer(int layer) { }

        public IEnumerator GetEnumerator() { return new List<AnimationState>(States).GetEnumerator(); }
    }

    public partial class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];

        // From a bundle entry: its bytes are UTF-8 lines "clipName<TAB>length[<TAB>loop]", one clip (state) a line.
        internal void ReadClips(byte[] bytes)
        {
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (string raw in System.Text.Encoding.UTF8.GetString(bytes).Split('\n'))
            {
                string[] parts = raw.TrimEnd('\r').Split('\t');
                if (parts[0].Length == 0 || parts[0][0] == '#')
                    continue;
                AnimationClip clip = new AnimationClip();
                clip.name = parts[0];
                float length;
                clip.length = parts.Length > 1 && float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out length) ? length : 1f;
                clip.isLooping = parts.Length > 2 && parts[2].Trim() == "loop";
                clips.Add(clip);
            }
            animationClips = clips.ToArray();
        }
    }

    public partial class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController() { }
        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            get { AnimationClip c; return m_Overrides.TryGetValue(name, out c) ? c : null; }
            set { m_Overrides[name] = value; }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get { return clip != null ? this[clip.name] : null; }
            set { if (clip != null) this[clip.name] = value; }
        }
    }

    public partial class Avatar : Object
    {
        /// <summary>
        /// Always true here; Unity reports false for an avatar that failed to build.
        /// </summary>
        public bool isValid { get { return true; } }
        public bool isHuman { get; set; }
    }

    public partial struct AnimatorStateInfo
    {
        internal int m_FullPath, m_ShortName, m_Tag;
        internal float m_NormalizedTime, m_Length, m_Speed, m_SpeedMultiplier;
        internal bool m_Loop;

        public int fullPathHash { get { return m_FullPath; } }
        public int nameHash { get { return m_FullPath; } }
        public int shortNameHash { get { return m_ShortName; } }
        public int tagHash { get { return m_Tag; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return m_SpeedMultiplier; } }
        public bool loop { get { return m_Loop; } }

        public bool IsName(string name)
        {
            int h = Animator.StringToHash(name);
            return h == m_FullPath || h == m_ShortName;
        }

        public bool IsTag(string tag) { return Animator.StringToHash(tag) == m_Tag; }
    }

    public partial struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public partial class Animator : Behaviour
    {
        readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
        readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
        readonly HashSet<int> m_Triggers = new HashSet<int>();
        readonly Dictionary<int, float> m_LayerWeights = new Dictionary<int, float>();
        int m_State;
        string m_StateName = string.Empty;
        float m_StateStart;
        float m_StateOffset;
        float m_Speed = 1f;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public Avatar avatar { get; set; }
        public bool applyRootMotion { get; set; }
        public AnimatorCullingMode cullingMode { get; set; }
        public AnimatorUpdateMode updateMode { get; set; }
        public bool keepAnimatorControllerStateOnDisable { get; set; }
        public bool logWarnings { get; set; } = true;
        public bool fireEvents { get; set; } = true;
        public bool isInitialized { get { return runtimeAnimatorController != null; } }
        public bool hasBoundPlayables { get { return runtimeAnimatorController != null; } }
        public bool isHuman { get { return avatar != null && avatar.isHuman; } }
        /// <summary>
        /// Fixed at one layer, and the root-motion values below stay zero or identity; Unity takes
        /// its layers from the controller and root-motion deltas from the clips played.
        /// </summary>
        public int layerCount { get { return 1; } }
        public float playbackTime { get; set; }
        public Vector3 deltaPosition { get { return Vector3.zero; } }
        public Quaternion deltaRotation { get { return Quaternion.identity; } }
        public Vector3 velocity { get { return Vector3.zero; } }
        public Vector3 rootPosition { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rootRotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public float speed
        {
            get { return m_Speed; }
            set { m_StateOffset = StateTime; m_StateStart = Time.time; m_Speed = value; }
        }

        float StateTime { get { return m_StateOffset + (Time.time - m_StateStart) * m_Speed; } }

        // Unity's hash of a name: CRC-32.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            if (name != null)
            {
                foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
                {
                    crc ^= b;
                    for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return (int)(crc ^ 0xFFFFFFFFu);
        }

        AnimationClip ClipOf(string stateName)
        {
            if (runtimeAnimatorController == null || string.IsNullOrEmpty(stateName)) return null;
            int dot = stateName.LastIndexOf('.');
            string shortName = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && c.name == shortName) return c;
            return null;
        }

        AnimationClip ClipOf(int hash)
        {
            if (runtimeAnimatorController == null) return null;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && StringToHash(c.name) == hash) return c;
            return null;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            m_StateName = stateName ?? string.Empty;
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        public void Play(int stateNameHash) { Play(stateNameHash, -1, float.NegativeInfinity); }
        public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, float.NegativeInfinity); }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            bool same = stateNameHash == m_State;
            m_State = stateNameHash;
            m_StateStart = Time.time;
            if (!float.IsNegativeInfinity(normalizedTime)) m_StateOffset = normalizedTime * StateLength;
            else if (!same) m_StateOffset = 0f;
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            Play(stateName, layer);
            if (!float.IsNegativeInfinity(fixedTime)) m_StateOffset = fixedTime;
        }

        /// <summary>
        /// Transition durations are ignored: the state switches at once and IsInTransition stays
        /// false, while Unity blends over the given duration.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer) { Play(stateHashName, layer); }
        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateHashName, layer, normalizedTimeOffset); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }

        float StateLength
        {
            get
            {
                AnimationClip c = ClipOf(m_StateName);
                if (c == null) c = ClipOf(m_State);
                return c != null && c.length > 0f ? c.length : 1f;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_FullPath = m_State;
            int dot = m_StateName.LastIndexOf('.');
            info.m_ShortName = dot >= 0 ? StringToHash(m_StateName.Substring(dot + 1)) : m_State;
            info.m_Length = StateLength;
            info.m_NormalizedTime = StateTime / info.m_Length;
            info.m_Speed = 1f;
            info.m_SpeedMultiplier = 1f;
            AnimationClip c = ClipOf(m_StateName);
            info.m_Loop = c != null && (c.isLooping || c.wrapMode == WrapMode.Loop);
            return info;
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(); }
        public bool IsInTransition(int layerIndex) { return false; }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip c = ClipOf(m_StateName);
            if (c == null) c = ClipOf(m_State);
            if (c == null) return new AnimatorClipInfo[0];
            AnimatorClipInfo i = new AnimatorClipInfo();
            i.clip = c;
            i.weight = 1f;
            return new[] { i };
        }

        public bool HasState(int layerIndex, int stateID) { return ClipOf(stateID) != null; }

        public void SetFloat(string name, float value) { m_Floats[StringToHash(name)] = value; }
        public void SetFloat(int id, float value) { m_Floats[id] = value; }
        /// <summary>
        /// The value is set at once; Unity damps toward it over dampTime using deltaTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
        public float GetFloat(int id) { float v; return m_Floats.TryGetValue(id, out v) ? v : 0f; }
        public void SetInteger(string name, int value) { m_Ints[StringToHash(name)] = value; }
        public void SetInteger(int id, int value) { m_Ints[id] = value; }
        public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
        public int GetInteger(int id) { int v; return m_Ints.TryGetValue(id, out v) ? v : 0; }
        public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
        public void SetBool(int id, bool value) { m_Bools[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }
        /// <summary>
        /// A trigger stays set until ResetTrigger or Rebind; in Unity a transition that uses it
        /// also clears it.
        /// </summary>
        public void SetTrigger(string name) { m_Triggers.Add(StringToHash(name)); }
        public void SetTrigger(int id) { m_Triggers.Add(id); }
        public void ResetTrigger(string name) { m_Triggers.Remove(StringToHash(name)); }
        public void ResetTrigger(int id) { m_Triggers.Remove(id); }
        public bool IsParameterControlledByCurve(string name) { return false; }

        public float GetLayerWeight(int layerIndex) { float w; return m_LayerWeights.TryGetValue(layerIndex, out w) ? w : (layerIndex == 0 ? 1f : 0f); }
        public void SetLayerWeight(int layerIndex, float weight) { m_LayerWeights[layerIndex] = weight; }
        public string GetLayerName(int layerIndex) { return layerIndex == 0 ? "Base Layer" : string.Empty; }
        public int GetLayerIndex(string layerName) { return layerName == "Base Layer" ? 0 : -1; }

        public void Rebind() { m_Floats.Clear(); m_Ints.Clear(); m_Bools.Clear(); m_Triggers.Clear(); m_State = 0; m_StateName = string.Empty; m_StateOffset = 0f; m_StateStart = Time.time; }
        public void Update(float deltaTime) { m_StateOffset += deltaTime * m_Speed; }
        /// <summary>
        /// Playback and recording calls do nothing here, unlike Unity's recorder.
        /// </summary>
        public void StartPlayback() { }
        public void StopPlayback() { }
        public void StartRecording(int frameCount) { }
        public void StopRecording() { }
        /// <summary>
        /// Always null here; Unity returns the bone's transform on a humanoid rig.
        /// </summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) { return null; }
    }

    /// <summary>
    /// Only some of Unity's bone names are defined here; the numbers between them keep their Unity
    /// values but have no name.
    /// </summary>
    public enum HumanBodyBones { Hips = 0, LeftUpperLeg = 1, RightUpperLeg = 2, Spine = 7, Chest = 8, Neck = 9, Head = 10, LeftHand = 17, RightHand = 18, LastBone = 55 }
}
