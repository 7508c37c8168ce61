// Stand-in for DOTween (DG.Tweening): the DOTween entry class, the tween list and the hidden [DOTween] object that ticks it each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween
    {
        public static readonly string Version = "1.2.000-standin";
        public static float timeScale = 1f;
        public static bool useSafeMode = true;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static float defaultEaseOvershootOrAmplitude = 1.70158f;
        public static float defaultEasePeriod;
        public static bool defaultAutoKill = true;
        public static AutoPlay defaultAutoPlay = AutoPlay.All;
        public static LoopType defaultLoopType = LoopType.Restart;
        public static bool defaultTimeScaleIndependent;
        public static UpdateType defaultUpdateType = UpdateType.Normal;
        public static bool defaultRecyclable;

        static bool s_Initialized;

        /// <summary>
        /// logBehaviour is ignored and nothing is returned here, whereas DOTween's Init sets the
        /// log level and returns an object for chaining further settings.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            s_Initialized = true;
            if (useSafeMode.HasValue)
                DOTween.useSafeMode = useSafeMode.Value;
            if (recycleAllByDefault.HasValue)
                defaultRecyclable = recycleAllByDefault.Value;
            DOTweenComponent.Ensure();
        }

        /// <summary>
        /// An empty body: DOTween sets its tweener and sequence capacities here.
        /// </summary>
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }

        /// <summary>
        /// destroy is ignored and only tweens are killed; in DOTween, true also destroys its object
        /// and resets its settings.
        /// </summary>
        public static void Clear(bool destroy = false)
        {
            TweenManager.KillAll(false);
        }

        public static int Validate()
        {
            return TweenManager.Validate();
        }

        public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
        {
            TweenManager.Update(UpdateType.Manual, deltaTime * timeScale, unscaledDeltaTime * timeScale);
        }

        internal static void Ready()
        {
            if (!s_Initialized)
                Init();
            else
                DOTweenComponent.Ensure();
        }

        // Tweens from getter() to endValue over duration with setter.
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenFactory.Float(getter, setter, endValue, duration);
        }

        public static TweenerCore<double, double, NoOptions> To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration)
        {
            return TweenFactory.Create<double, double, NoOptions>(getter, setter, endValue, duration, (tw, t) => tw.startValue + (tw.endValue - tw.startValue) * t, v => v, (a, b) => a + b);
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return TweenFactory.Create<int, int, NoOptions>(getter, setter, endValue, duration, (tw, t) => (int)Math.Round(tw.startValue + (tw.endValue - tw.startValue) * (double)t), v => v, (a, b) => a + b);
        }

        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return TweenFactory.Create<long, long, NoOptions>(getter, setter, endValue, duration, (tw, t) => (long)Math.Round(tw.startValue + (tw.endValue - tw.startValue) * (double)t), v => v, (a, b) => a + b);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return TweenFactory.Vector2(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return TweenFactory.Vector3(getter, setter, endValue, duration);
        }

        public static TweenerCore<Vector4, Vector4, VectorOptions> To(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return TweenFactory.Vector4(getter, setter, endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return TweenFactory.Color(getter, setter, endValue, duration);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration)
        {
            return TweenFactory.Rotation(getter, setter, endValue, duration, RotateMode.Fast);
        }

        public static TweenerCore<string, string, StringOptions> To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration)
        {
            return TweenFactory.Text(getter, setter, endValue, duration, false, ScrambleMode.None, null);
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            return TweenFactory.Alpha(getter, setter, endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration);
        }

        public static Sequence Sequence()
        {
            Ready();
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        public static int CompleteAll(bool withCallbacks = false) { return TweenManager.Filter(null, t => { t.DoComplete(withCallbacks); return true; }); }
        public static int Complete(object targetOrId, bool withCallbacks = false) { return TweenManager.Filter(targetOrId, t => { t.DoComplete(withCallbacks); return true; }); }
        public static int FlipAll() { return TweenManager.Filter(null, t => { t.isBackwards = !t.isBackwards; return true; }); }
        public static int Flip(object targetOrId) { return TweenManager.Filter(targetOrId, t => { t.isBackwards = !t.isBackwards; return true; }); }
        public static int GotoAll(float to, bool andPlay = false) { return TweenManager.Filter(null, t => { t.DoGoto(to, andPlay); return true; }); }
        public static int Goto(object targetOrId, float to, bool andPlay = false) { return TweenManager.Filter(targetOrId, t => { t.DoGoto(to, andPlay); return true; }); }
        public static int KillAll(bool complete = false) { return TweenManager.KillAll(complete); }
        public static int Kill(object targetOrId, bool complete = false) { return TweenManager.Filter(targetOrId, t => { if (complete) t.DoComplete(true); t.Kill(); return true; }); }
        public static int PauseAll() { return TweenManager.Filter(null, t => { bool was = t.isPlaying; t.DoPause(); return was; }); }
        public static int Pause(object targetOrId) { return TweenManager.Filter(targetOrId, t => { bool was = t.isPlaying; t.DoPause(); return was; }); }
        public static int PlayAll() { return TweenManager.Filter(null, t => { bool was = t.isPlaying; t.DoPlay(t.isBackwards); return !was; }); }
        public static int Play(object targetOrId) { return TweenManager.Filter(targetOrId, t => { bool was = t.isPlaying; t.DoPlay(t.isBackwards); return !was; }); }
        public static int PlayBackwards(object targetOrId) { return TweenManager.Filter(targetOrId, t => { t.DoPlay(true); return true; }); }
        public static int PlayForward(object targetOrId) { return TweenManager.Filter(targetOrId, t => { t.DoPlay(false); return true; }); }
        public static int Restart(object targetOrId, bool includeDelay = true) { return TweenManager.Filter(targetOrId, t => { t.DoRewind(includeDelay); t.DoPlay(false); return true; }); }
        public static int RestartAll(bool includeDelay = true) { return TweenManager.Filter(null, t => { t.DoRewind(includeDelay); t.DoPlay(false); return true; }); }
        public static int Rewind(object targetOrId, bool includeDelay = true) { return TweenManager.Filter(targetOrId, t => { t.DoRewind(includeDelay); return true; }); }
        public static int RewindAll(bool includeDelay = true) { return TweenManager.Filter(null, t => { t.DoRewind(includeDelay); return true; }); }
        public static int SmoothRewind(object targetOrId) { return TweenManager.Filter(targetOrId, t => { t.DoPlay(true); return true; }); }
        public static int TogglePause(object targetOrId) { return TweenManager.Filter(targetOrId, t => { if (t.isPlaying) t.DoPause(); else t.DoPlay(t.isBackwards); return true; }); }

        public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
        {
            return TweenManager.Filter(targetOrId, t => !alsoCheckIfIsPlaying || t.isPlaying) > 0;
        }

        public static int TotalPlayingTweens()
        {
            return TweenManager.Filter(null, t => t.isPlaying);
        }

        public static List<Tween> TweensByTarget(object target, bool playingOnly = false)
        {
            List<Tween> list = new List<Tween>();
            TweenManager.Filter(target, t => { if (!playingOnly || t.isPlaying) list.Add(t); return true; });
            return list.Count > 0 ? list : null;
        }
    }

    public enum AutoPlay { None, AutoPlaySequences, AutoPlayTweeners, All }

    public enum LogBehaviour { Default, Verbose, ErrorsOnly }
}

namespace DG.Tweening.Core
{
    // Every live tween that is not inside a sequence; ticked by DOTweenComponent.
    internal static class TweenManager
    {
        static readonly List<Tween> s_Active = new List<Tween>();
        static readonly List<Tween> s_Adding = new List<Tween>();
        static bool s_Updating;

        internal static void Add(Tween t)
        {
            if (s_Updating)
                s_Adding.Add(t);
            else
                s_Active.Add(t);
            bool autoPlay = DOTween.defaultAutoPlay == AutoPlay.All
                || (DOTween.defaultAutoPlay == AutoPlay.AutoPlaySequences && t is Sequence)
                || (DOTween.defaultAutoPlay == AutoPlay.AutoPlayTweeners && t is Tweener);
            t.isPlaying = autoPlay;
        }

        internal static void Remove(Tween t)
        {
            s_Active.Remove(t);
            s_Adding.Remove(t);
        }

        internal static void Update(UpdateType type, float deltaTime, float unscaledDeltaTime)
        {
            Flush();
            s_Updating = true;
            try
            {
                for (int i = 0; i < s_Active.Count; i++)
                {
                    Tween t = s_Active[i];
                    if (!t.active || t.updateType != type)
                        continue;
                    if (t.Tick(t.isIndependentUpdate ? unscaledDeltaTime : deltaTime))
                        t.Kill();
                }
            }
            finally
            {
                s_Updating = false;
            }
            s_Active.RemoveAll(t => !t.active);
            Flush();
        }

        static void Flush()
        {
            if (s_Adding.Count == 0 || s_Updating)
                return;
            s_Active.AddRange(s_Adding);
            s_Adding.Clear();
        }

        // Runs action on each live tween whose target or id is targetOrId (all when null); returns how many answered true.
        internal static int Filter(object targetOrId, Func<Tween, bool> action)
        {
            Flush();
            int count = 0;
            foreach (Tween t in s_Active.ToArray())
            {
                if (!t.active)
                    continue;
                if (targetOrId != null && !Equals(t.target, targetOrId) && !Equals(t.id, targetOrId) && !Equals(t.stringId, targetOrId))
                    continue;
                if (action(t))
                    count++;
            }
            return count;
        }

        internal static int KillAll(bool complete)
        {
            int count = Filter(null, t => { if (complete) t.DoComplete(true); t.Kill(); return true; });
            s_Active.RemoveAll(t => !t.active);
            return count;
        }

        internal static int Validate()
        {
            int count = Filter(null, t => { if (t.TargetIsGone()) { t.Kill(); return true; } return false; });
            s_Active.RemoveAll(t => !t.active);
            return count;
        }
    }

    // The hidden object that drives every tween from the player loop.
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent s_Instance;

        internal static void Ensure()
        {
            if (s_Instance != null)
                return;
            GameObject go = new GameObject("[DOTween]");
            // Hidden from the hierarchy, unlike DOTween, whose [DOTween] object shows among the
            // objects kept on load.
            go.hideFlags = HideFlags.HideInHierarchy;
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<DOTweenComponent>();
        }

        void Update()
        {
            TweenManager.Update(UpdateType.Normal, Time.deltaTime * DOTween.timeScale, Time.unscaledDeltaTime * DOTween.timeScale);
        }

        void LateUpdate()
        {
            TweenManager.Update(UpdateType.Late, Time.deltaTime * DOTween.timeScale, Time.unscaledDeltaTime * DOTween.timeScale);
        }

        void FixedUpdate()
        {
            TweenManager.Update(UpdateType.Fixed, Time.fixedDeltaTime * DOTween.timeScale, Time.fixedDeltaTime * DOTween.timeScale);
        }

        void OnDestroy()
        {
            if (s_Instance == this)
                s_Instance = null;
        }
    }
}
