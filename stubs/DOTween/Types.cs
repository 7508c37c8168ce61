// Stand-in for DOTween (DG.Tweening): enums, delegates and plugin option structs.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum UpdateType { Normal, Late, Fixed, Manual }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public enum PathType { Linear, CatmullRom }

    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }

    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public enum ScrambleMode { None, All, Uppercase, Lowercase, Numerals, Custom }

    public enum TweenType { Tweener, Sequence, Callback }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
        void Reset();
    }

    public struct NoOptions : IPlugOptions
    {
        public void Reset() { }
    }

    public struct FloatOptions : IPlugOptions
    {
        public bool snapping;
        public void Reset() { snapping = false; }
    }

    public struct VectorOptions : IPlugOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
        public void Reset() { axisConstraint = AxisConstraint.None; snapping = false; }
    }

    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;
        public void Reset() { alphaOnly = false; }
    }

    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
        public AxisConstraint axisConstraint;
        public Vector3 up;
        public void Reset() { rotateMode = RotateMode.Fast; axisConstraint = AxisConstraint.None; up = Vector3.zero; }
    }

    public struct StringOptions : IPlugOptions
    {
        public bool richTextEnabled;
        public ScrambleMode scrambleMode;
        public char[] scrambledChars;
        public void Reset() { richTextEnabled = false; scrambleMode = ScrambleMode.None; scrambledChars = null; }
    }

    /// <summary>
    /// This stub's PathOptions keeps only four settings and Reset clears just those, whereas
    /// DOTween's PathOptions also carries orientation settings, such as where the target looks as
    /// it moves along the path.
    /// </summary>
    public struct PathOptions : IPlugOptions
    {
        public PathMode mode;
        public bool isClosedPath;
        public AxisConstraint lockPositionAxis;
        public bool isRigidbody;
        public void Reset() { mode = PathMode.Ignore; isClosedPath = false; lockPositionAxis = AxisConstraint.None; isRigidbody = false; }
    }
}
