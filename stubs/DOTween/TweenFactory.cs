// Stand-in for DOTween (DG.Tweening): builds tweeners for each value kind (how a value is interpolated, snapped and constrained).
using System;
using System.Text;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class TweenFactory
    {
        static readonly System.Random s_Random = new System.Random();

        internal static TweenerCore<T1, T2, TOpt> Create<T1, T2, TOpt>(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<TweenerCore<T1, T2, TOpt>, float, T1> evaluate, Func<T1, T2> fromCurrent, Func<T2, T2, T2> add) where TOpt : struct
        {
            DOTween.Ready();
            TweenerCore<T1, T2, TOpt> t = new TweenerCore<T1, T2, TOpt>();
            t.getter = getter;
            t.setter = setter;
            t.endValue = endValue;
            t.changeValue = endValue;
            t.duration = duration < 0f ? 0f : duration;
            t.evaluate = evaluate;
            t.fromCurrent = fromCurrent;
            t.add = add;
            t.easeOvershootOrAmplitude = DOTween.defaultEaseOvershootOrAmplitude;
            t.easePeriod = DOTween.defaultEasePeriod;
            TweenManager.Add(t);
            return t;
        }

        internal static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        internal static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        internal static TweenerCore<float, float, FloatOptions> Float(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Create<float, float, FloatOptions>(getter, setter, endValue, duration,
                (tw, t) => Snap(Lerp(tw.startValue, tw.endValue, t), tw.plugOptions.snapping), v => v, (a, b) => a + b);
        }

        internal static TweenerCore<Vector2, Vector2, VectorOptions> Vector2(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Create<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, (tw, t) =>
            {
                VectorOptions o = tw.plugOptions;
                Vector2 cur = o.axisConstraint != AxisConstraint.None ? tw.getter() : tw.startValue;
                float x = Snap(Lerp(tw.startValue.x, tw.endValue.x, t), o.snapping);
                float y = Snap(Lerp(tw.startValue.y, tw.endValue.y, t), o.snapping);
                if (o.axisConstraint == AxisConstraint.X) return new UnityEngine.Vector2(x, cur.y);
                if (o.axisConstraint == AxisConstraint.Y) return new UnityEngine.Vector2(cur.x, y);
                return new UnityEngine.Vector2(x, y);
            }, v => v, (a, b) => a + b);
        }

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector3(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Create<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, (tw, t) =>
            {
                VectorOptions o = tw.plugOptions;
                Vector3 v = new UnityEngine.Vector3(
                    Snap(Lerp(tw.startValue.x, tw.endValue.x, t), o.snapping),
                    Snap(Lerp(tw.startValue.y, tw.endValue.y, t), o.snapping),
                    Snap(Lerp(tw.startValue.z, tw.endValue.z, t), o.snapping));
                if (o.axisConstraint == AxisConstraint.None)
                    return v;
                Vector3 cur = tw.getter();
                if (o.axisConstraint == AxisConstraint.X) cur.x = v.x;
                else if (o.axisConstraint == AxisConstraint.Y) cur.y = v.y;
                else if (o.axisConstraint == AxisConstraint.Z) cur.z = v.z;
                return cur;
            }, v => v, (a, b) => a + b);
        }

        internal static TweenerCore<Vector4, Vector4, VectorOptions> Vector4(DOGetter<Vector4> getter, DOSetter<Vector4> setter, Vector4 endValue, float duration)
        {
            return Create<Vector4, Vector4, VectorOptions>(getter, setter, endValue, duration, (tw, t) =>
            {
                bool s = tw.plugOptions.snapping;
                return new UnityEngine.Vector4(Snap(Lerp(tw.startValue.x, tw.endValue.x, t), s), Snap(Lerp(tw.startValue.y, tw.endValue.y, t), s),
                    Snap(Lerp(tw.startValue.z, tw.endValue.z, t), s), Snap(Lerp(tw.startValue.w, tw.endValue.w, t), s));
            }, v => v, (a, b) => a + b);
        }

        internal static TweenerCore<Color, Color, ColorOptions> Color(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Create<Color, Color, ColorOptions>(getter, setter, endValue, duration, (tw, t) =>
            {
                Color a = tw.startValue, b = tw.endValue;
                if (tw.plugOptions.alphaOnly)
                {
                    Color cur = tw.getter();
                    cur.a = Lerp(a.a, b.a, t);
                    return cur;
                }
                return new UnityEngine.Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
            }, v => v, (a, b) => new UnityEngine.Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a));
        }

        internal static TweenerCore<Color, Color, ColorOptions> Alpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            TweenerCore<Color, Color, ColorOptions> t = Color(getter, setter, new UnityEngine.Color(0f, 0f, 0f, endValue), duration);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> tw = Create<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, (tc, t) =>
            {
                Vector3 s = tc.startValue, e = tc.endValue;
                Vector3 euler = new UnityEngine.Vector3(Lerp(s.x, e.x, t), Lerp(s.y, e.y, t), Lerp(s.z, e.z, t));
                return UnityEngine.Quaternion.Euler(euler);
            }, q => q.eulerAngles, (a, b) => a + b);
            tw.plugOptions.rotateMode = mode;
            // Fast mode takes the shortest way to the end angles, FastBeyond360 and the axis-add modes the literal values.
            tw.fromCurrent = q =>
            {
                Vector3 s = q.eulerAngles;
                if (tw.plugOptions.rotateMode == RotateMode.WorldAxisAdd || tw.plugOptions.rotateMode == RotateMode.LocalAxisAdd)
                {
                    tw.isRelative = true;
                    return s;
                }
                if (tw.plugOptions.rotateMode == RotateMode.Fast && !tw.isRelative)
                {
                    Vector3 e = tw.endValue;
                    s.x = ShortestFrom(s.x, e.x);
                    s.y = ShortestFrom(s.y, e.y);
                    s.z = ShortestFrom(s.z, e.z);
                }
                return s;
            };
            return tw;
        }

        static float ShortestFrom(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return to - d;
        }

        internal static TweenerCore<Quaternion, Quaternion, NoOptions> QuaternionTo(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
        {
            return Create<Quaternion, Quaternion, NoOptions>(getter, setter, endValue, duration,
                (tw, t) => UnityEngine.Quaternion.SlerpUnclamped(tw.startValue, tw.endValue, t), q => q, (a, b) => a * b);
        }

        internal static TweenerCore<string, string, StringOptions> Text(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration,
            bool richTextEnabled, ScrambleMode scrambleMode, string scrambleChars)
        {
            TweenerCore<string, string, StringOptions> tw = Create<string, string, StringOptions>(getter, setter, endValue ?? "", duration, (tc, t) =>
            {
                string s = tc.startValue ?? "", e = tc.endValue ?? "";
                t = Mathf.Clamp01(t);
                int shown = (int)Math.Round(e.Length * t);
                StringBuilder sb = new StringBuilder(e.Substring(0, shown));
                StringOptions o = tc.plugOptions;
                if (shown < e.Length && o.scrambleMode != ScrambleMode.None && t > 0f)
                {
                    char[] chars = o.scrambledChars;
                    for (int i = shown; i < e.Length; i++)
                        sb.Append(chars[s_Random.Next(chars.Length)]);
                }
                else if (shown < s.Length)
                {
                    sb.Append(s.Substring(shown));
                }
                return sb.ToString();
            }, v => v, (a, b) => a + b);
            // The rich-text flag is only stored here. The evaluation above reveals tag characters
            // like any other text, whereas DOTween with rich text enabled skips over tags as it
            // reveals the string.
            tw.plugOptions.richTextEnabled = richTextEnabled;
            tw.plugOptions.scrambleMode = scrambleMode;
            tw.plugOptions.scrambledChars = ScrambleChars(scrambleMode, scrambleChars);
            return tw;
        }

        static char[] ScrambleChars(ScrambleMode mode, string custom)
        {
            switch (mode)
            {
                case ScrambleMode.Uppercase: return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
                case ScrambleMode.Lowercase: return "abcdefghijklmnopqrstuvwxyz".ToCharArray();
                case ScrambleMode.Numerals: return "0123456789".ToCharArray();
                case ScrambleMode.Custom:
                    if (!string.IsNullOrEmpty(custom))
                        return custom.ToCharArray();
                    goto default;
                default: return "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".ToCharArray();
            }
        }

        // A tween whose value is computed from the start value and the eased time alone (punch, shake, jump).
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Offset(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Func<float, Vector3> offsetAt)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> tw = Create<Vector3, Vector3, VectorOptions>(getter, setter, UnityEngine.Vector3.zero, duration, (tc, t) =>
            {
                Vector3 v = tc.startValue + offsetAt(t);
                if (tc.plugOptions.snapping)
                    v = new UnityEngine.Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                return v;
            }, v => v, null);
            tw.easeType = Ease.Linear;
            return tw;
        }

        // Punch: swings from the start towards punch and back, damped to rest; elasticity scales the swings past the start.
        internal static Func<float, Vector3> PunchOffset(Vector3 punch, float duration, int vibrato, float elasticity)
        {
            int halfSwings = Math.Max(1, (int)Math.Round(Math.Max(1, vibrato) * Math.Max(duration, 0.01f)));
            elasticity = Mathf.Clamp01(elasticity);
            return t =>
            {
                t = Mathf.Clamp01(t);
                float wave = (float)Math.Sin(t * Math.PI * halfSwings);
                if (wave < 0f)
                    wave *= elasticity;
                return punch * (wave * (1f - t));
            };
        }

        // Shake: a random offset within strength, changing vibrato times per second, fading out if asked, back to the start.
        internal static Func<float, Vector3> ShakeOffset(Vector3 strength, float duration, int vibrato, float randomness, bool fadeOut)
        {
            int steps = Math.Max(2, (int)Math.Round(Math.Max(1, vibrato) * Math.Max(duration, 0.01f)));
            Vector3[] points = new Vector3[steps + 1];
            for (int i = 0; i < steps; i++)
            {
                float fade = fadeOut ? 1f - (float)i / steps : 1f;
                double ang = s_Random.NextDouble() * Math.PI * 2.0 * Mathf.Clamp(randomness, 0f, 180f) / 180f + i * Math.PI;
                points[i] = new UnityEngine.Vector3(
                    strength.x * fade * (float)Math.Cos(ang),
                    strength.y * fade * (float)Math.Sin(ang),
                    strength.z * fade * (float)Math.Cos(ang * 0.5));
            }
            points[0] = UnityEngine.Vector3.zero;
            points[steps] = UnityEngine.Vector3.zero;
            return t =>
            {
                t = Mathf.Clamp01(t);
                float f = t * steps;
                int i = Math.Min(steps - 1, (int)f);
                return UnityEngine.Vector3.Lerp(points[i], points[i + 1], f - i);
            };
        }

        // Jump: a straight move to the end plus numJumps arcs of height jumpPower.
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Jump(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            if (numJumps < 1) numJumps = 1;
            // DOTween's DOJump returns a Sequence. Here the jump is a single tweener that computes
            // the arc height inline at each step.
            TweenerCore<Vector3, Vector3, VectorOptions> tw = Create<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, (tc, t) =>
            {
                Vector3 v = UnityEngine.Vector3.LerpUnclamped(tc.startValue, tc.endValue, t);
                float jt = Mathf.Clamp01(t) * numJumps;
                float local = jt - (float)Math.Floor(jt);
                if (t >= 1f) local = 0f;
                v.y += jumpPower * 4f * local * (1f - local);
                if (tc.plugOptions.snapping)
                    v = new UnityEngine.Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z));
                return v;
            }, v => v, (a, b) => a + b);
            tw.easeType = Ease.Linear;
            return tw;
        }

        // Blendable: tweens an amount from zero and hands each frame's change to apply (several may add on one target).
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Blendable(Vector3 by, float duration, Action<Vector3> apply)
        {
            Vector3 done = UnityEngine.Vector3.zero;
            return Vector3(() => done, x => { Vector3 diff = x - done; done = x; apply(diff); }, by, duration);
        }

        internal static TweenerCore<Vector3, Path, PathOptions> PathTween(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Path path, float duration, PathMode mode)
        {
            TweenerCore<Vector3, Path, PathOptions> tw = Create<Vector3, Path, PathOptions>(getter, setter, path, duration,
                (tc, t) => tc.startValue.PointAt(Mathf.Clamp01(t)),
                start => path.WithStart(start), null);
            tw.plugOptions.mode = mode;
            return tw;
        }
    }
}
