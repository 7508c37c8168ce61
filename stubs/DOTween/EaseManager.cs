// Stand-in for DOTween (DG.Tweening): evaluates an ease at a time of a duration (0..1 of the value change).
using System;
using UnityEngine;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float PiOver2 = (float)(Math.PI * 0.5);
        const float TwoPi = (float)(Math.PI * 2.0);

        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f)
                return 1f;
            float t = time / duration;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * PiOver2);
                case Ease.OutSine: return (float)Math.Sin(t * PiOver2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t;
                    t -= 1f;
                    return -0.5f * (t * (t - 2f) - 1f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.InOutCubic:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t;
                    t -= 2f;
                    return 0.5f * (t * t * t + 2f);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: t -= 1f; return -(t * t * t * t - 1f);
                case Ease.InOutQuart:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t * t;
                    t -= 2f;
                    return -0.5f * (t * t * t * t - 2f);
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InOutQuint:
                    t *= 2f;
                    if (t < 1f) return 0.5f * t * t * t * t * t;
                    t -= 2f;
                    return 0.5f * (t * t * t * t * t + 2f);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo:
                    if (t <= 0f) return 0f;
                    if (t >= 1f) return 1f;
                    t *= 2f;
                    if (t < 1f) return 0.5f * (float)Math.Pow(2, 10 * (t - 1f));
                    return 0.5f * (2f - (float)Math.Pow(2, -10 * (t - 1f)));
                case Ease.InCirc: return -((float)Math.Sqrt(1f - t * t) - 1f);
                case Ease.OutCirc: t -= 1f; return (float)Math.Sqrt(1f - t * t);
                case Ease.InOutCirc:
                    t *= 2f;
                    if (t < 1f) return -0.5f * ((float)Math.Sqrt(1f - t * t) - 1f);
                    t -= 2f;
                    return 0.5f * ((float)Math.Sqrt(1f - t * t) + 1f);
                case Ease.InElastic: return Elastic(t, overshootOrAmplitude, period, duration, 0);
                case Ease.OutElastic: return Elastic(t, overshootOrAmplitude, period, duration, 1);
                case Ease.InOutElastic: return Elastic(t, overshootOrAmplitude, period, duration, 2);
                case Ease.InBack: return t * t * ((overshootOrAmplitude + 1f) * t - overshootOrAmplitude);
                case Ease.OutBack: t -= 1f; return t * t * ((overshootOrAmplitude + 1f) * t + overshootOrAmplitude) + 1f;
                case Ease.InOutBack:
                    {
                        float s = overshootOrAmplitude * 1.525f;
                        t *= 2f;
                        if (t < 1f) return 0.5f * (t * t * ((s + 1f) * t - s));
                        t -= 2f;
                        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                    }
                case Ease.InBounce: return 1f - BounceOut(1f - t);
                case Ease.OutBounce: return BounceOut(t);
                case Ease.InOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) * 0.5f : BounceOut(2f * t - 1f) * 0.5f + 0.5f;
                case Ease.Flash:
                case Ease.InFlash:
                case Ease.OutFlash:
                case Ease.InOutFlash:
                    return Flash(easeType, t, overshootOrAmplitude, period);
                case Ease.INTERNAL_Zero: return 1f;
                // A null customEase falls back to the linear value t in this stub; DOTween calls
                // customEase without a null check, so there it would throw.
                case Ease.INTERNAL_Custom: return customEase != null ? customEase(time, duration, overshootOrAmplitude, period) : t;
                default: return -t * (t - 2f);
            }
        }

        static float Elastic(float t, float amplitude, float period, float duration, int kind)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            if (period <= 0f) period = kind == 2 ? 0.45f : 0.3f;
            float s;
            if (amplitude < 1f)
            {
                amplitude = 1f;
                s = period / 4f;
            }
            else
            {
                s = period / TwoPi * (float)Math.Asin(1f / amplitude);
            }
            if (kind == 0)
            {
                t -= 1f;
                return -(amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s) * TwoPi / period));
            }
            if (kind == 1)
                return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / period) + 1f;
            t = t * 2f - 1f;
            if (t < 0f)
                return -0.5f * (amplitude * (float)Math.Pow(2, 10 * t) * (float)Math.Sin((t - s) * TwoPi / period));
            return amplitude * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * TwoPi / period) * 0.5f + 1f;
        }

        static float BounceOut(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }

        // Flash eases: the value goes back and forth overshootOrAmplitude times, period damps (0: none).
        static float Flash(Ease ease, float t, float flashes, float period)
        {
            int steps = Mathf.Max(1, Mathf.CeilToInt(flashes));
            float stepLen = 1f / steps;
            int step = Mathf.Min(steps - 1, (int)(t / stepLen));
            float local = (t - step * stepLen) / stepLen;
            float wave = step % 2 == 0 ? local : 1f - local;
            if (ease == Ease.InFlash) wave *= wave;
            else if (ease == Ease.OutFlash) wave = 1f - (1f - wave) * (1f - wave);
            else if (ease == Ease.InOutFlash) wave = wave < 0.5f ? 2f * wave * wave : 1f - 2f * (1f - wave) * (1f - wave);
            float damp = period > 0f ? (float)Math.Pow(1f - t, period) : 1f;
            return wave * damp + t * (1f - damp);
        }
    }
}
