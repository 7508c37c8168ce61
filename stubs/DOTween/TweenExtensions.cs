// Stand-in for DOTween (DG.Tweening): the chainable settings (SetEase, OnComplete, ...), sequence building and tween control.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// These settings check only for null, so they still change a tween that is no longer active.
    /// DOTween returns such a tween unchanged.
    /// </summary>
    public static class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween { return SetAutoKill(t, true); }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { if (t != null) t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object objectId) where T : Tween { if (t != null) t.id = objectId; return t; }
        public static T SetId<T>(this T t, string stringId) where T : Tween { if (t != null) { t.stringId = stringId; t.id = stringId; } return t; }
        public static T SetId<T>(this T t, int intId) where T : Tween { if (t != null) { t.intId = intId; t.id = intId; } return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { return SetLoops(t, loops, t != null ? t.loopType : LoopType.Restart); }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t == null || t.startupDone && t.isSequenced)
                return t;
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            Sequence parent = t.sequenceParent;
            if (parent != null)
            {
                t.sequencedEndPosition = t.sequencedPosition + (t.loops < 0 ? t.duration : t.FullDuration);
                if (t.sequencedEndPosition > parent.duration)
                    parent.duration = t.sequencedEndPosition;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null)
            {
                t.easeType = ease == Ease.Unset ? DOTween.defaultEaseType : ease;
                t.customEase = null;
            }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            SetEase(t, ease);
            if (t != null) t.easeOvershootOrAmplitude = overshoot;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            SetEase(t, ease);
            if (t != null)
            {
                t.easeOvershootOrAmplitude = amplitude;
                t.easePeriod = period;
            }
            return t;
        }

        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t != null && animCurve != null)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.customEase = (time, duration, a, p) => animCurve.Evaluate(duration > 0f ? time / duration : 1f);
            }
            return t;
        }

        public static T SetEase<T>(this T t, EaseFunction customEase) where T : Tween
        {
            if (t != null && customEase != null)
            {
                t.easeType = Ease.INTERNAL_Custom;
                t.customEase = customEase;
            }
            return t;
        }

        /// <summary>
        /// Both overloads ignore recycling and return the tween as it is. In DOTween this setting
        /// decides whether a killed tween goes back to the pool for reuse.
        /// </summary>
        public static T SetRecyclable<T>(this T t) where T : Tween { return t; }
        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween { return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween { if (t != null) t.updateType = updateType; return t; }

        public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (t != null)
            {
                t.updateType = updateType;
                t.isIndependentUpdate = isIndependentUpdate;
            }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.startupDone)
            {
                t.delay = delay < 0f ? 0f : delay;
                t.delayComplete = t.delay <= 0f;
            }
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween { return SetRelative(t, true); }
        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween { if (t != null && !t.startupDone) t.isRelative = isRelative; return t; }

        public static T SetSpeedBased<T>(this T t) where T : Tween { return SetSpeedBased(t, true); }
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween { if (t != null) t.isSpeedBased = isSpeedBased; return t; }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPlay = action; return t; }
        public static T OnPause<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onPause = action; return t; }
        public static T OnRewind<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onRewind = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }
        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { if (t != null) t.onWaypointChange = action; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && t != null)
                s.Insert(s.duration, t);
            return s;
        }

        public static Sequence Prepend(this Sequence s, Tween t)
        {
            if (s != null && t != null)
            {
                float len = t.loops < 0 ? t.duration : t.FullDuration;
                s.ShiftAll(len);
                s.Insert(0f, t);
            }
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && t != null)
                s.Insert(s.lastTweenInsertTime, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && t != null)
                s.Insert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null)
                s.duration += interval;
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s != null)
                s.ShiftAll(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && callback != null)
                s.Insert(s.duration, new CallbackItem(callback));
            return s;
        }

        public static Sequence PrependCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && callback != null)
                s.Insert(0f, new CallbackItem(callback));
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && callback != null)
                s.Insert(atPosition, new CallbackItem(callback));
            return s;
        }

        public static Tweener SetOptions(this TweenerCore<float, float, FloatOptions> t, bool snapping)
        {
            if (t != null) t.plugOptions.snapping = snapping;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector2, Vector2, VectorOptions> t, bool snapping)
        {
            if (t != null) t.plugOptions.snapping = snapping;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector2, Vector2, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            if (t != null) { t.plugOptions.axisConstraint = axisConstraint; t.plugOptions.snapping = snapping; }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, bool snapping)
        {
            if (t != null) t.plugOptions.snapping = snapping;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axisConstraint, bool snapping = false)
        {
            if (t != null) { t.plugOptions.axisConstraint = axisConstraint; t.plugOptions.snapping = snapping; }
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Color, Color, ColorOptions> t, bool alphaOnly)
        {
            if (t != null) t.plugOptions.alphaOnly = alphaOnly;
            return t;
        }

        public static Tweener SetOptions(this TweenerCore<Quaternion, Vector3, QuaternionOptions> t, bool useShortest360Route = true)
        {
            if (t != null) t.plugOptions.rotateMode = useShortest360Route ? RotateMode.Fast : RotateMode.FastBeyond360;
            return t;
        }
    }

    public static class TweenExtensions
    {
        public static void Complete(this Tween t) { Complete(t, false); }
        public static void Complete(this Tween t, bool withCallbacks) { if (t != null) t.DoComplete(withCallbacks); }
        public static void Flip(this Tween t) { if (t != null && t.active) t.isBackwards = !t.isBackwards; }
        public static void ForceInit(this Tween t) { if (t != null) t.EnsureStarted(); }
        public static void Goto(this Tween t, float to, bool andPlay = false) { if (t != null) t.DoGoto(to, andPlay); }

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active)
                return;
            if (complete)
                t.DoComplete(true);
            t.Kill();
        }

        public static T Pause<T>(this T t) where T : Tween { if (t != null) t.DoPause(); return t; }
        public static T Play<T>(this T t) where T : Tween { if (t != null) t.DoPlay(t.isBackwards); return t; }
        public static void PlayBackwards(this Tween t) { if (t != null) t.DoPlay(true); }
        public static void PlayForward(this Tween t) { if (t != null) t.DoPlay(false); }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active)
                return;
            if (changeDelayTo >= 0f)
                t.delay = changeDelayTo;
            t.DoRewind(includeDelay);
            t.DoPlay(false);
        }

        public static void Rewind(this Tween t, bool includeDelay = true) { if (t != null) t.DoRewind(includeDelay); }
        public static void SmoothRewind(this Tween t) { if (t != null) t.DoPlay(true); }

        public static void TogglePause(this Tween t)
        {
            if (t == null || !t.active)
                return;
            if (t.isPlaying) t.DoPause();
            else t.DoPlay(t.isBackwards);
        }

        public static int CompletedLoops(this Tween t) { return t != null ? t.completedLoops : 0; }
        public static float Delay(this Tween t) { return t != null ? t.delay : 0f; }
        public static float Duration(this Tween t, bool includeLoops = true) { return t == null ? 0f : includeLoops ? t.LoopsDuration : t.duration; }
        public static float Elapsed(this Tween t, bool includeLoops = true) { return t == null ? 0f : includeLoops ? t.fullPosition : t.position; }

        public static float ElapsedPercentage(this Tween t, bool includeLoops = true)
        {
            if (t == null) return 0f;
            float d = includeLoops ? t.LoopsDuration : t.duration;
            return d > 0f && !float.IsInfinity(d) ? (includeLoops ? t.fullPosition : t.position) / d : 1f;
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsBackwards(this Tween t) { return t != null && t.isBackwards; }
        public static bool IsComplete(this Tween t) { return t != null && t.isComplete; }
        public static bool IsInitialized(this Tween t) { return t != null && t.startupDone; }
        public static bool IsPlaying(this Tween t) { return t != null && t.active && t.isPlaying; }
        public static int Loops(this Tween t) { return t != null ? t.loops : 0; }
    }
}
