// Stand-in for DOTween (DG.Tweening): tweens, tweeners and sequences, moved along their timeline by TweenManager.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening.Core
{
    public abstract class ABSSequentiable
    {
        internal TweenType tweenType;
        internal float sequencedPosition;
        internal float sequencedEndPosition;
        internal TweenCallback onStart;
    }
}

namespace DG.Tweening
{
    public abstract class Tween : ABSSequentiable
    {
        public float timeScale = 1f;
        public bool isBackwards;
        public object id;
        public string stringId;
        public int intId = -1;
        public object target;
        public TweenCallback onPlay;
        public TweenCallback onPause;
        public TweenCallback onRewind;
        public TweenCallback onUpdate;
        public TweenCallback onStepComplete;
        public TweenCallback onComplete;
        public TweenCallback onKill;
        public TweenCallback<int> onWaypointChange;

        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal float delay;
        internal Ease easeType = Ease.OutQuad;
        internal EaseFunction customEase;
        /// <summary>
        /// The constructor never copies the overshoot and period from DOTween's global defaults, so
        /// they stay at these fixed values in this stub; DOTween gives each new tween the global
        /// defaults.
        /// </summary>
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal float easePeriod;
        internal bool isRelative;
        internal bool isSpeedBased;
        internal bool autoKill = true;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isIndependentUpdate;
        internal bool isSequenced;
        internal Sequence sequenceParent;

        internal bool active = true;
        internal bool isPlaying;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal bool delayComplete;
        internal float elapsedDelay;
        internal float fullPosition;
        internal int completedLoops;
        internal float position;

        internal Tween()
        {
            easeType = DOTween.defaultEaseType;
            autoKill = DOTween.defaultAutoKill;
            loopType = DOTween.defaultLoopType;
            isIndependentUpdate = DOTween.defaultTimeScaleIndependent;
            updateType = DOTween.defaultUpdateType;
        }

        public bool IsInfinite
        {
            get { return loops < 0; }
        }

        // Delay plus all loops (infinite for infinite loops).
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; }
        }

        internal float LoopsDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        // Captures the start values; false if the tween cannot start (its target is gone).
        internal abstract bool Startup();

        // Shows the tween at a position inside one loop.
        internal abstract void ApplyPosition(float loopPosition, int loopIndex, bool forward);

        internal bool TargetIsGone()
        {
            UnityEngine.Object o = target as UnityEngine.Object;
            return !ReferenceEquals(o, null) && o == null;
        }

        internal float EasedTime(float loopPosition)
        {
            return EaseManager.Evaluate(easeType, customEase, loopPosition, duration, easeOvershootOrAmplitude, easePeriod);
        }

        // Advances by a time step (already scaled); returns true when the tween should be removed.
        internal bool Tick(float dt)
        {
            if (!active)
                return true;
            if (!isPlaying)
                return false;
            dt *= timeScale;
            if (!isBackwards && !delayComplete)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                    return false;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
                delayComplete = true;
            }
            if (!EnsureStarted())
                return true;
            Goto(isBackwards ? fullPosition - dt : fullPosition + dt, true);
            return !active;
        }

        internal bool EnsureStarted()
        {
            if (startupDone)
                return true;
            if (TargetIsGone() || !Startup())
            {
                Kill();
                return false;
            }
            startupDone = true;
            Fire(onStart);
            return true;
        }

        // Moves to a time after the delay (0..all loops), applying values and firing callbacks.
        internal void Goto(float newFullPosition, bool withCallbacks)
        {
            if (!active)
                return;
            if (TargetIsGone())
            {
                Kill();
                return;
            }
            float total = LoopsDuration;
            bool forward = newFullPosition >= fullPosition;
            if (newFullPosition < 0f) newFullPosition = 0f;
            if (newFullPosition > total) newFullPosition = total;
            int prevLoops = completedLoops;
            fullPosition = newFullPosition;
            bool reachedEnd = loops >= 0 && fullPosition >= total;
            bool reachedStart = fullPosition <= 0f && !forward;
            int loopIndex;
            if (duration <= 0f)
            {
                // A zero-length tween jumps to its end going forward and to its start going back.
                completedLoops = forward ? Math.Max(loops, 1) : 0;
                loopIndex = Math.Max(0, completedLoops - 1);
                position = 0f;
                reachedEnd = forward;
                reachedStart = !forward;
            }
            else if (reachedEnd)
            {
                completedLoops = loops;
                loopIndex = Math.Max(0, loops - 1);
                position = duration;
            }
            else
            {
                completedLoops = (int)(fullPosition / duration);
                position = fullPosition - completedLoops * duration;
                loopIndex = completedLoops;
            }
            ApplyPosition(position, loopIndex, forward);
            if (!active)
                return;
            if (withCallbacks)
            {
                Fire(onUpdate);
                int stepsDone = Math.Abs(completedLoops - prevLoops);
                for (int i = 0; i < stepsDone && active; i++)
                    Fire(onStepComplete);
            }
            if (reachedEnd && !isBackwards)
            {
                if (!isComplete)
                {
                    isComplete = true;
                    isPlaying = false;
                    if (withCallbacks)
                        Fire(onComplete);
                    if (autoKill && !isSequenced)
                        Kill();
                }
            }
            else if (reachedStart && isBackwards)
            {
                isPlaying = false;
                if (withCallbacks)
                    Fire(onRewind);
                if (autoKill && !isSequenced)
                    Kill();
            }
            else
            {
                isComplete = false;
            }
        }

        internal void Fire(TweenCallback callback)
        {
            if (callback == null)
                return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal void Kill()
        {
            if (!active)
                return;
            active = false;
            isPlaying = false;
            Fire(onKill);
        }

        internal void DoPlay(bool backwards)
        {
            if (!active)
                return;
            isBackwards = backwards;
            if (!isPlaying)
            {
                isPlaying = true;
                Fire(onPlay);
            }
        }

        internal void DoPause()
        {
            if (!active || !isPlaying)
                return;
            isPlaying = false;
            Fire(onPause);
        }

        internal void DoRewind(bool includeDelay)
        {
            if (!active)
                return;
            isPlaying = false;
            if (startupDone && (fullPosition > 0f || completedLoops > 0))
            {
                fullPosition = 0f;
                completedLoops = 0;
                position = 0f;
                ApplyPosition(0f, 0, false);
                Fire(onRewind);
            }
            isComplete = false;
            isBackwards = false;
            if (includeDelay)
            {
                delayComplete = delay <= 0f;
                elapsedDelay = 0f;
            }
        }

        internal void DoComplete(bool withCallbacks)
        {
            if (!active || loops < 0)
                return;
            isBackwards = false;
            delayComplete = true;
            elapsedDelay = delay;
            if (!EnsureStarted())
                return;
            Goto(LoopsDuration, withCallbacks);
            isPlaying = false;
        }

        internal void DoGoto(float to, bool andPlay)
        {
            if (!active)
                return;
            delayComplete = true;
            elapsedDelay = delay;
            if (!EnsureStarted())
                return;
            isComplete = false;
            Goto(to, false);
            if (active)
            {
                if (andPlay) DoPlay(isBackwards);
                else isPlaying = false;
            }
        }
    }

    public abstract class Tweener : Tween
    {
        internal Tweener()
        {
            tweenType = TweenType.Tweener;
        }

        public abstract Tweener ChangeEndValue(object newEndValue, bool snapStartValue);
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<ABSSequentiable> sequencedObjs = new List<ABSSequentiable>();
        internal float lastTweenInsertTime;
        float lastAppliedPosition = -1f;
        int lastLoopIndex;

        internal Sequence()
        {
            tweenType = TweenType.Sequence;
            easeType = Ease.Linear;
        }

        internal override bool Startup()
        {
            lastAppliedPosition = -1f;
            lastLoopIndex = 0;
            return true;
        }

        internal void Insert(float atPosition, ABSSequentiable s)
        {
            Tween t = s as Tween;
            if (t != null)
            {
                t.isSequenced = true;
                t.sequenceParent = this;
                t.isPlaying = false;
                t.autoKill = false;
                TweenManager.Remove(t);
                t.sequencedPosition = atPosition;
                t.sequencedEndPosition = atPosition + (t.loops < 0 ? t.duration : t.FullDuration);
            }
            else
            {
                s.sequencedPosition = atPosition;
                s.sequencedEndPosition = atPosition;
            }
            lastTweenInsertTime = atPosition;
            sequencedObjs.Add(s);
            if (s.sequencedEndPosition > duration)
                duration = s.sequencedEndPosition;
        }

        internal void ShiftAll(float by)
        {
            foreach (ABSSequentiable s in sequencedObjs)
            {
                s.sequencedPosition += by;
                s.sequencedEndPosition += by;
            }
            duration += by;
        }

        internal override void ApplyPosition(float loopPosition, int loopIndex, bool forward)
        {
            float p = loopPosition;
            if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
                p = duration - p;
            if (easeType != Ease.Linear && duration > 0f)
                p = EasedTime(p) * duration;
            if (loopIndex != lastLoopIndex && loopType != LoopType.Yoyo)
            {
                // A new loop: finish the previous one, then start again from the beginning.
                if (loopIndex > lastLoopIndex && lastAppliedPosition < duration)
                    MoveTo(duration);
                if (loopIndex > lastLoopIndex)
                {
                    RewindNested();
                    lastAppliedPosition = -1f;
                }
            }
            lastLoopIndex = loopIndex;
            MoveTo(p);
        }

        void RewindNested()
        {
            for (int n = sequencedObjs.Count - 1; n >= 0; n--)
            {
                Tween t = sequencedObjs[n] as Tween;
                if (t != null && t.startupDone)
                    t.Goto(0f, false);
            }
        }

        void MoveTo(float p)
        {
            float prev = lastAppliedPosition;
            bool moveForward = p >= prev;
            lastAppliedPosition = p;
            int count = sequencedObjs.Count;
            for (int n = 0; n < count && active; n++)
            {
                ABSSequentiable s = sequencedObjs[moveForward ? n : count - 1 - n];
                Tween t = s as Tween;
                if (t == null)
                {
                    if (moveForward && s.sequencedPosition > prev && s.sequencedPosition <= p)
                        Fire(s.onStart);
                    continue;
                }
                float local = p - t.sequencedPosition;
                if (local < 0f && !t.startupDone)
                    continue;
                float innerMax = t.loops < 0 ? t.duration : t.LoopsDuration;
                float inner = p >= t.sequencedEndPosition ? innerMax : Mathf.Clamp(local - t.delay, 0f, innerMax);
                if (t.startupDone && inner == t.fullPosition && (inner == 0f || t.isComplete))
                    continue;
                t.delayComplete = true;
                if (!t.EnsureStarted())
                    continue;
                t.Goto(inner, true);
            }
        }
    }

    internal sealed class CallbackItem : ABSSequentiable
    {
        internal CallbackItem(TweenCallback callback)
        {
            tweenType = TweenType.Callback;
            onStart = callback;
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;

        // The value at an eased time (t may leave 0..1 for incremental loops and overshooting eases).
        internal Func<TweenerCore<T1, T2, TPlugOptions>, float, T1> evaluate;
        // The start value taken from the target's current value.
        internal Func<T1, T2> fromCurrent;
        // start + by (for relative tweens).
        internal Func<T2, T2, T2> add;

        internal TweenerCore() { }

        internal override bool Startup()
        {
            if (getter == null || setter == null)
                return false;
            T1 current;
            try
            {
                current = getter();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            startValue = fromCurrent(current);
            if (isRelative && add != null)
                endValue = add(startValue, endValue);
            changeValue = endValue;
            return true;
        }

        internal override void ApplyPosition(float loopPosition, int loopIndex, bool forward)
        {
            float t;
            if (duration <= 0f)
                t = forward ? 1f : 0f;
            else if (loopType == LoopType.Yoyo && loopIndex % 2 == 1)
                t = EasedTime(duration - loopPosition);
            else
                t = EasedTime(loopPosition);
            if (loopType == LoopType.Incremental)
                t += loopIndex;
            T1 value = evaluate(this, t);
            try
            {
                setter(value);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                Kill();
            }
        }

        /// <summary>
        /// In this stub the end value changes without rewinding, even for a tween inside a
        /// Sequence, and the start is only re-read once the tween has started; DOTween rewinds the
        /// tween (without pausing it) and ignores this call for tweens inside a Sequence.
        /// </summary>
        public override Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            endValue = (T2)newEndValue;
            if (snapStartValue && startupDone)
                startValue = fromCurrent(getter());
            changeValue = endValue;
            return this;
        }

        /// <summary>
        /// In this stub the start value changes without rewinding, even for a tween inside a
        /// Sequence, and startupDone is set so that Startup never replaces this start value;
        /// DOTween rewinds the tween (without pausing it) and ignores this call for tweens inside a
        /// Sequence.
        /// </summary>
        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            startValue = (T2)newStartValue;
            startupDone = true;
            if (newDuration > 0f)
                duration = newDuration;
            return this;
        }

        public TweenerCore<T1, T2, TPlugOptions> ChangeEndValue(T2 newEndValue, bool snapStartValue = false)
        {
            ChangeEndValue((object)newEndValue, snapStartValue);
            return this;
        }
    }
}
