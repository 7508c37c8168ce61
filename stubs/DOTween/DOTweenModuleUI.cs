// Stand-in for DOTween (DG.Tweening): the UI module's shortcuts (graphics colour and fade, RectTransform anchors and sizes, ScrollRect, Slider, Text).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        static TweenerCore<Vector2, Vector2, VectorOptions> Snapped(TweenerCore<Vector2, Vector2, VectorOptions> t, object target, bool snapping)
        {
            t.plugOptions.snapping = snapping;
            t.target = target;
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Float(() => target.alpha, x => target.alpha = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Alpha(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Alpha(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Text target, float endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Alpha(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Outline target, float endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Alpha(() => target.effectColor, x => target.effectColor = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Color(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Color(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Text target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Color(() => target.color, x => target.color = x, endValue, duration), target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Outline target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(TweenFactory.Color(() => target.effectColor, x => target.effectColor = x, endValue, duration), target);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOScale(this Outline target, Vector2 endValue, float duration)
        {
            return Snapped(TweenFactory.Vector2(() => target.effectDistance, x => target.effectDistance = x, endValue, duration), target, false);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = Mathf.Clamp01(endValue);
            return ShortcutExtensions.Target(TweenFactory.Float(() => target.fillAmount, x => target.fillAmount = x, endValue, duration), target);
        }

        // One colour tween per key of the gradient, each over its share of the duration.
        public static Sequence DOGradientColor(this Image target, Gradient gradient, float duration)
        {
            Sequence s = DOTween.Sequence();
            // A null gradient gives an empty sequence that only has its target set in this stub,
            // whereas DOTween reads gradient.colorKeys directly and so throws a
            // NullReferenceException.
            GradientColorKey[] keys = gradient != null ? gradient.colorKeys : new GradientColorKey[0];
            float prevTime = 0f;
            for (int i = 0; i < keys.Length; i++)
            {
                GradientColorKey key = keys[i];
                if (i == 0 && key.time <= 0f)
                {
                    target.color = key.color;
                    continue;
                }
                float d = i == keys.Length - 1 ? duration - s.Duration(false) : duration * (key.time - prevTime);
                prevTime = key.time;
                // A negative share of the duration is raised to zero here, for example when the
                // earlier keys already use up more than the whole duration; DOTween passes the
                // computed duration to DOColor unchanged.
                s.Append(DOColor(target, key.color, d < 0f ? 0f : d).SetEase(Ease.Linear));
            }
            s.SetTarget(target);
            return s;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOFlexibleSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => new Vector2(target.flexibleWidth, target.flexibleHeight),
                x => { target.flexibleWidth = x.x; target.flexibleHeight = x.y; }, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOMinSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => new Vector2(target.minWidth, target.minHeight),
                x => { target.minWidth = x.x; target.minHeight = x.y; }, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => new Vector2(target.preferredWidth, target.preferredHeight),
                x => { target.preferredWidth = x.x; target.preferredHeight = x.y; }, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return AxisV2(DOAnchorPos(target, new Vector2(endValue, 0f), duration, snapping), AxisConstraint.X);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return AxisV2(DOAnchorPos(target, new Vector2(0f, endValue), duration, snapping), AxisConstraint.Y);
        }

        static TweenerCore<Vector2, Vector2, VectorOptions> AxisV2(TweenerCore<Vector2, Vector2, VectorOptions> t, AxisConstraint axis)
        {
            t.plugOptions.axisConstraint = axis;
            float end = axis == AxisConstraint.X ? t.endValue.x : t.endValue.y;
            t.fromCurrent = cur =>
            {
                Vector2 e = cur;
                if (axis == AxisConstraint.X) e.x = end;
                else e.y = end;
                t.endValue = e;
                return cur;
            };
            return t;
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Vector3(() => target.anchoredPosition3D, x => target.anchoredPosition3D = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3DX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Axis(DOAnchorPos3D(target, new Vector3(endValue, 0f, 0f), duration, snapping), AxisConstraint.X);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3DY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Axis(DOAnchorPos3D(target, new Vector3(0f, endValue, 0f), duration, snapping), AxisConstraint.Y);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOAnchorPos3DZ(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return ShortcutExtensions.Axis(DOAnchorPos3D(target, new Vector3(0f, 0f, endValue), duration, snapping), AxisConstraint.Z);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorMax(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => target.anchorMax, x => target.anchorMax = x, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorMin(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => target.anchorMin, x => target.anchorMin = x, endValue, duration), target, snapping);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPivot(this RectTransform target, Vector2 endValue, float duration)
        {
            return Snapped(TweenFactory.Vector2(() => target.pivot, x => target.pivot = x, endValue, duration), target, false);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPivotX(this RectTransform target, float endValue, float duration)
        {
            return AxisV2(DOPivot(target, new Vector2(endValue, 0f), duration), AxisConstraint.X);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOPivotY(this RectTransform target, float endValue, float duration)
        {
            return AxisV2(DOPivot(target, new Vector2(0f, endValue), duration), AxisConstraint.Y);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration), target, snapping);
        }

        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Offset(() => target.anchoredPosition, x => target.anchoredPosition = x, duration,
                TweenFactory.PunchOffset(punch, duration, vibrato, elasticity));
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, float strength = 100f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOShakeAnchorPos(target, duration, new Vector2(strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakeAnchorPos(this RectTransform target, float duration, Vector2 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Offset(() => target.anchoredPosition, x => target.anchoredPosition = x, duration,
                TweenFactory.ShakeOffset(new Vector3(strength.x, strength.y, 0f), duration, vibrato, randomness, fadeOut));
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static Sequence DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            TweenerCore<Vector3, Vector3, VectorOptions> t = TweenFactory.Jump(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, jumpPower, numJumps, duration);
            t.plugOptions.snapping = snapping;
            return DOTween.Sequence().Append(t).SetTarget(target);
        }

        public static Tweener DONormalizedPos(this ScrollRect target, Vector2 endValue, float duration, bool snapping = false)
        {
            return Snapped(TweenFactory.Vector2(() => new Vector2(target.horizontalNormalizedPosition, target.verticalNormalizedPosition),
                x => { target.horizontalNormalizedPosition = x.x; target.verticalNormalizedPosition = x.y; }, endValue, duration), target, snapping);
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<float, float, FloatOptions> t = TweenFactory.Float(() => target.horizontalNormalizedPosition, x => target.horizontalNormalizedPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<float, float, FloatOptions> t = TweenFactory.Float(() => target.verticalNormalizedPosition, x => target.verticalNormalizedPosition = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static TweenerCore<float, float, FloatOptions> DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            TweenerCore<float, float, FloatOptions> t = TweenFactory.Float(() => target.value, x => target.value = x, endValue, duration);
            t.plugOptions.snapping = snapping;
            return ShortcutExtensions.Target(t, target);
        }

        public static TweenerCore<string, string, StringOptions> DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return ShortcutExtensions.Target(TweenFactory.Text(() => target.text, x => target.text = x, endValue, duration, richTextEnabled, scrambleMode, scrambleChars), target);
        }

        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(BlendableColor(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOBlendableColor(this Image target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(BlendableColor(() => target.color, c => target.color = c, endValue, duration), target);
        }

        public static Tweener DOBlendableColor(this Text target, Color endValue, float duration)
        {
            return ShortcutExtensions.Target(BlendableColor(() => target.color, c => target.color = c, endValue, duration), target);
        }

        // Adds each frame's share of (endValue - colour at start) to the colour, so several blendable tweens can add up.
        static Tweener BlendableColor(DOGetter<Color> get, DOSetter<Color> set, Color endValue, float duration)
        {
            Color done = new Color(0f, 0f, 0f, 0f);
            TweenerCore<Color, Color, ColorOptions> t = TweenFactory.Color(() => done, x =>
            {
                Color diff = x - done;
                done = x;
                set(get() + diff);
            }, endValue, duration);
            t.fromCurrent = cur =>
            {
                Color now = get();
                t.endValue = endValue - now;
                return cur;
            };
            return t;
        }

        public static class Utils
        {
            // The anchoredPosition that puts to's rect centre on from's rect centre.
            public static Vector2 SwitchToRectTransform(RectTransform from, RectTransform to)
            {
                // This stub maps from's rect centre to world space and then into to's local space.
                // DOTween instead goes through a screen point made with a null camera via
                // RectTransformUtility, so the two can differ on canvases that are not
                // screen-space overlay.
                Vector3 worldCenter = from.TransformPoint(from.rect.center);
                Vector3 local = to.InverseTransformPoint(worldCenter);
                Vector2 delta = new Vector2(local.x, local.y) - to.rect.center;
                return to.anchoredPosition + delta;
            }
        }
    }
}
