// Stand-in for DOTween (DG.Tweening): the Transform shortcuts (DOMove, DOScale, DORotate, ...) and the per-target controls (DOKill, DOPause, ...).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static T Target<T>(T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Vector3(() => target.position, x => target.position = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOMove(target, new Vector3(endValue, 0f, 0f), duration, snapping), AxisConstraint.X);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOMove(target, new Vector3(0f, endValue, 0f), duration, snapping), AxisConstraint.Y);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOMove(target, new Vector3(0f, 0f, endValue), duration, snapping), AxisConstraint.Z);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Vector3(() => target.localPosition, x => target.localPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOLocalMove(target, new Vector3(endValue, 0f, 0f), duration, snapping), AxisConstraint.X);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOLocalMove(target, new Vector3(0f, endValue, 0f), duration, snapping), AxisConstraint.Y);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Axis(DOLocalMove(target, new Vector3(0f, 0f, endValue), duration, snapping), AxisConstraint.Z);
        }

        // A one-axis tween: the start value keeps the other axes of the current value.
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis(TweenerCore<Vector3, Vector3, VectorOptions> t, AxisConstraint axis)
        {
            t.plugOptions.axisConstraint = axis;
            float end = axis == AxisConstraint.X ? t.endValue.x : axis == AxisConstraint.Y ? t.endValue.y : t.endValue.z;
            t.fromCurrent = cur =>
            {
                Vector3 e = cur;
                if (axis == AxisConstraint.X) e.x = end;
                else if (axis == AxisConstraint.Y) e.y = end;
                else e.z = end;
                t.endValue = e;
                return cur;
            };
            return t;
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(TweenFactory.Rotation(() => target.rotation, x => target.rotation = x, endValue, duration, mode), target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Target(TweenFactory.QuaternionTo(() => target.rotation, x => target.rotation = x, endValue, duration), target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(TweenFactory.Rotation(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode), target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return Target(TweenFactory.QuaternionTo(() => target.localRotation, x => target.localRotation = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Target(TweenFactory.Vector3(() => target.localScale, x => target.localScale = x, endValue, duration), target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return Axis(DOScale(target, new Vector3(endValue, 0f, 0f), duration), AxisConstraint.X);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return Axis(DOScale(target, new Vector3(0f, endValue, 0f), duration), AxisConstraint.Y);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue, float duration)
        {
            return Axis(DOScale(target, new Vector3(0f, 0f, endValue), duration), AxisConstraint.Z);
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            Vector3 upDir = up ?? Vector3.up;
            TweenerCore<Quaternion, Quaternion, NoOptions> t = TweenFactory.QuaternionTo(() => target.rotation, x => target.rotation = x, Quaternion.identity, duration);
            t.fromCurrent = cur =>
            {
                Vector3 dir = towards - target.position;
                if (axisConstraint == AxisConstraint.X) dir.x = 0f;
                else if (axisConstraint == AxisConstraint.Y) dir.y = 0f;
                else if (axisConstraint == AxisConstraint.Z) dir.z = 0f;
                t.endValue = dir.sqrMagnitude > 0f ? Quaternion.LookRotation(dir, upDir) : cur;
                return cur;
            };
            return Target(t, target);
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Offset(() => target.localPosition, x => target.localPosition = x, duration, TweenFactory.PunchOffset(punch, duration, vibrato, elasticity));
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Target(TweenFactory.Offset(() => target.localScale, x => target.localScale = x, duration, TweenFactory.PunchOffset(punch, duration, vibrato, elasticity)), target);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return Target(TweenFactory.Offset(() => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), duration, TweenFactory.PunchOffset(punch, duration, vibrato, elasticity)), target);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Offset(() => target.localPosition, x => target.localPosition = x, duration, TweenFactory.ShakeOffset(strength, duration, vibrato, randomness, fadeOut));
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeRotation(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Target(TweenFactory.Offset(() => target.localEulerAngles, x => target.localRotation = Quaternion.Euler(x), duration, TweenFactory.ShakeOffset(strength, duration, vibrato, randomness, fadeOut)), target);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return DOShakeScale(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return Target(TweenFactory.Offset(() => target.localScale, x => target.localScale = x, duration, TweenFactory.ShakeOffset(strength, duration, vibrato, randomness, fadeOut)), target);
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Jump(() => target.position, x => target.position = x, endValue, jumpPower, numJumps, duration);
            t.plugOptions.snapping = snapping;
            return DOTween.Sequence().Append(t).SetTarget(target);
        }

        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Jump(() => target.localPosition, x => target.localPosition = x, endValue, jumpPower, numJumps, duration);
            t.plugOptions.snapping = snapping;
            return DOTween.Sequence().Append(t).SetTarget(target);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Path path, float duration, PathMode pathMode = PathMode.Full3D)
        {
            return Target(TweenFactory.PathTween(() => target.position, x => target.position = x, path, duration, pathMode), target);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOPath(target, new Path(pathType, path, resolution, gizmoColor), duration, pathMode);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Path path, float duration, PathMode pathMode = PathMode.Full3D)
        {
            return Target(TweenFactory.PathTween(() => target.localPosition, x => target.localPosition = x, path, duration, pathMode), target);
        }

        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOLocalPath(target, new Path(pathType, path, resolution, gizmoColor), duration, pathMode);
        }

        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Blendable(byValue, duration, d => target.position += d);
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Blendable(byValue, duration, d => target.localPosition += d);
            t.plugOptions.snapping = snapping;
            return Target(t, target);
        }

        /// <summary>
        /// In this stub the mode argument is ignored here and in DOBlendableLocalRotateBy, and each
        /// step just multiplies the rotation by Quaternion.Euler of the step; DOTween uses mode as
        /// the tween's RotateMode.
        /// </summary>
        public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(TweenFactory.Blendable(byValue, duration, d => target.rotation = target.rotation * Quaternion.Euler(d)), target);
        }

        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(TweenFactory.Blendable(byValue, duration, d => target.localRotation = target.localRotation * Quaternion.Euler(d)), target);
        }

        public static Tweener DOBlendablePunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            System.Func<float, Vector3> offset = TweenFactory.PunchOffset(punch, duration, vibrato, elasticity);
            Vector3 applied = Vector3.zero;
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Offset(() => Vector3.zero, x =>
            {
                Vector3 diff = x - applied;
                applied = x;
                target.localRotation = target.localRotation * Quaternion.Euler(diff);
            }, duration, offset);
            return Target(t, target);
        }

        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            return Target(TweenFactory.Blendable(byValue, duration, d => target.localScale += d), target);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false) { return DOTween.Complete(target, withCallbacks); }
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        public static int DOFlip(this Component target) { return DOTween.Flip(target); }
        public static int DOGoto(this Component target, float to, bool andPlay = false) { return DOTween.Goto(target, to, andPlay); }
        public static int DOPause(this Component target) { return DOTween.Pause(target); }
        public static int DOPlay(this Component target) { return DOTween.Play(target); }
        public static int DOPlayBackwards(this Component target) { return DOTween.PlayBackwards(target); }
        public static int DOPlayForward(this Component target) { return DOTween.PlayForward(target); }
        public static int DORestart(this Component target, bool includeDelay = true) { return DOTween.Restart(target, includeDelay); }
        public static int DORewind(this Component target, bool includeDelay = true) { return DOTween.Rewind(target, includeDelay); }
        public static int DOSmoothRewind(this Component target) { return DOTween.SmoothRewind(target); }
        public static int DOTogglePause(this Component target) { return DOTween.TogglePause(target); }
    }
}
