// Stand-in for DOTween's shortcuts (DG.Tweening): the DO* extension methods on Transform and
// Material, and DOKill on a component (ShortcutExtensions), SpriteRenderer (DOTweenModuleSprite)
// and UI Image and RectTransform (DOTweenModuleUI). Each tweens its target's real value; start
// values are read when the tween starts (after its delay).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vector(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Axis(target, () => target.position, v => target.position = v, 0, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Axis(target, () => target.position, v => target.position = v, 1, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => Tweens.Vector(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Axis(target, () => target.localPosition, v => target.localPosition = v, 0, endValue, duration, snapping);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
            => Tweens.Axis(target, () => target.localPosition, v => target.localPosition = v, 1, endValue, duration, snapping);

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
            => target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
            => Tweens.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
            => Tweens.Axis(target, () => target.localScale, v => target.localScale = v, 0, endValue, duration, false);
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleY(this Transform target, float endValue, float duration)
            => Tweens.Axis(target, () => target.localScale, v => target.localScale = v, 1, endValue, duration, false);

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Tweens.Rotation(target, () => target.rotation, q => target.rotation = q, endValue, duration, mode);
        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => Tweens.Rotation(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, mode);
        /// <summary>The shortest way from the local rotation to endValue.</summary>
        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => new TweenerCore<Quaternion, Quaternion, NoOptions>(target, endValue, duration,
                () => target.localRotation,
                (s, e) => Tweens.Shortest(e * Quaternion.Inverse(s)),
                (s, c, k) => target.localRotation = Tweens.Part(c, k) * s);

        /// <summary>Moves the position by byValue, adding to whatever else moves it (each update adds only its own step).</summary>
        public static Tweener DOBlendableMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 moved = Vector3.zero;   // how far this tween has moved the target so far
            return Tweens.Vector(target, () => moved, v => { target.position += v - moved; moved = v; }, byValue, duration, snapping);
        }

        /// <summary>The scale swings to scale + punch and back, vibrato swings a second, dying down to the start scale;
        /// elasticity (0..1) is how far it swings past the start the other way.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            int n = Tweens.Swings(vibrato, duration);
            var path = new Vector3[n + 1];
            for (int i = 1; i < n; i++)
                path[i] = punch * ((i % 2 == 1 ? 1f : -Mathf.Clamp01(elasticity)) * (n - i) / (n - 1f));
            return Tweens.Path(target, () => target.localScale, v => target.localScale = v, path, duration, false);
        }

        /// <summary>Shakes the local position in x and y by up to strength, vibrato times a second, back to where it was.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => target.DOShakePosition(duration, new Vector3(strength, strength, 0), vibrato, randomness, snapping, fadeOut);
        /// <summary>Shakes the local position by up to strength per axis: each shake heads back the way it came,
        /// turned by up to randomness degrees; fadeOut makes them die down.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            int n = Tweens.Swings(vibrato, duration);
            var path = new Vector3[n + 1];
            float angle = UnityEngine.Random.Range(0f, 360f);
            for (int i = 1; i < n; i++)
            {
                if (i > 1) angle += 180f + UnityEngine.Random.Range(-randomness, randomness);
                float size = fadeOut ? (n - i) / (n - 1f) : 1f;
                float rad = angle * Mathf.Deg2Rad;
                var dir = new Vector3(Mathf.Cos(rad), Mathf.Sin(rad), UnityEngine.Random.Range(-1f, 1f));
                path[i] = Vector3.Scale(dir, strength) * size;
            }
            return Tweens.Path(target, () => target.localPosition, v => target.localPosition = v, path, duration, snapping);
        }

        public static TweenerCore<float, float, FloatOptions> DOFloat(this Material target, float endValue, string property, float duration)
            => Tweens.Float(target, () => target.GetFloat(property), v => target.SetFloat(property, v), endValue, duration, false);

        /// <summary>Kills the tweens whose target is this component (complete: each jumps to its end and calls OnComplete first); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
            => TweenManager.ForEach(target, t => { t.DoKill(complete); return true; });
    }

    public static class DOTweenModuleSprite
    {
        /// <summary>Tweens the colour's alpha only.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this SpriteRenderer target, float endValue, float duration)
            => Tweens.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
    }

    public static class DOTweenModuleUI
    {
        /// <summary>Tweens the colour's alpha only.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
            => Tweens.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
        /// <summary>endValue is clamped to 0..1.</summary>
        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
            => Tweens.Float(target, () => target.fillAmount, v => target.fillAmount = v, Mathf.Clamp01(endValue), duration, false);

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
            => Tweens.Anchor(target, -1, endValue, duration, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweens.Anchor(target, 0, new Vector2(endValue, 0), duration, snapping);
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
            => Tweens.Anchor(target, 1, new Vector2(0, endValue), duration, snapping);
    }

    /// <summary>How the shortcuts build their tweens: what to read at the start, the change, and how to set the target.</summary>
    internal static class Tweens
    {
        internal static TweenerCore<float, float, FloatOptions> Float(object target, DOGetter<float> get, DOSetter<float> set, float end, float duration, bool snapping)
            => new TweenerCore<float, float, FloatOptions>(target, end, duration,
                () => get(), (s, e) => e - s, (s, c, k) => set(snapping ? Mathf.Round(s + c * k) : s + c * k));

        internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float duration, bool snapping)
            => new TweenerCore<Vector3, Vector3, VectorOptions>(target, end, duration,
                () => get(), (s, e) => e - s, (s, c, k) => set(Snap(s + c * k, snapping)));

        /// <summary>Only one axis (0 x, 1 y) moves; the others stay free for other tweens or code.</summary>
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Axis(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, int axis, float end, float duration, bool snapping)
        {
            var endValue = Vector3.zero;
            endValue[axis] = end;
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, endValue, duration,
                () => get(), (s, e) => { var c = Vector3.zero; c[axis] = e[axis] - s[axis]; return c; },
                (s, c, k) =>
                {
                    var v = get();
                    v[axis] = snapping ? Mathf.Round(s[axis] + c[axis] * k) : s[axis] + c[axis] * k;
                    set(v);
                });
        }

        /// <summary>anchoredPosition: axis -1 for both, 0 for x only, 1 for y only.</summary>
        internal static TweenerCore<Vector2, Vector2, VectorOptions> Anchor(RectTransform target, int axis, Vector2 end, float duration, bool snapping)
            => new TweenerCore<Vector2, Vector2, VectorOptions>(target, end, duration,
                () => target.anchoredPosition, (s, e) => e - s,
                (s, c, k) =>
                {
                    Vector2 v = Snap(s + c * k, snapping), now = target.anchoredPosition;
                    target.anchoredPosition = axis == 0 ? new Vector2(v.x, now.y) : axis == 1 ? new Vector2(now.x, v.y) : v;
                });

        internal static TweenerCore<Color, Color, ColorOptions> Alpha(object target, DOGetter<Color> get, DOSetter<Color> set, float end, float duration)
            => new TweenerCore<Color, Color, ColorOptions>(target, new Color(0, 0, 0, end), duration,
                () => get(), (s, e) => new Color(0, 0, 0, e.a - s.a),
                (s, c, k) => { var now = get(); now.a = s.a + c.a * k; set(now); });

        /// <summary>Tweened as euler angles (see RotateMode).</summary>
        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(object target, DOGetter<Quaternion> get, DOSetter<Quaternion> set, Vector3 end, float duration, RotateMode mode)
        {
            bool add = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd;
            Quaternion origin = Quaternion.identity;   // what the *AxisAdd modes add to
            return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(target, end, duration,
                () => { origin = get(); return add ? Vector3.zero : origin.eulerAngles; },
                (s, e) => mode == RotateMode.Fast ? new Vector3(Wrap180(e.x - s.x), Wrap180(e.y - s.y), Wrap180(e.z - s.z)) : e - s,
                (s, c, k) =>
                {
                    var q = Quaternion.Euler(s + c * k);
                    set(mode == RotateMode.WorldAxisAdd ? q * origin : mode == RotateMode.LocalAxisAdd ? origin * q : q);
                });
        }

        /// <summary>Offsets from the start value along a path of equally timed points (first and last zero).</summary>
        internal static TweenerCore<Vector3, Vector3, VectorOptions> Path(object target, DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3[] path, float duration, bool snapping)
        {
            var t = new TweenerCore<Vector3, Vector3, VectorOptions>(target, Vector3.zero, duration,
                () => get(), (s, e) => Vector3.zero,
                (s, c, k) =>
                {
                    float at = Mathf.Clamp01(k) * (path.Length - 1);
                    int i = Math.Min((int)at, path.Length - 2);
                    set(Snap(s + Vector3.LerpUnclamped(path[i], path[i + 1], at - i), snapping));
                });
            t.ease = Ease.Linear;
            return t;
        }

        /// <summary>Swings in a punch or shake: vibrato a second, at least 2.</summary>
        internal static int Swings(int vibrato, float duration) => Math.Max(2, (int)Math.Round(vibrato * duration));

        static float Wrap180(float degrees)
        {
            degrees %= 360f;
            return degrees > 180f ? degrees - 360f : degrees < -180f ? degrees + 360f : degrees;
        }

        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
        static Vector2 Snap(Vector2 v, bool snapping) => snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v;

        /// <summary>The same rotation the short way round (w not negative).</summary>
        internal static Quaternion Shortest(Quaternion q) => q.w < 0 ? new Quaternion(-q.x, -q.y, -q.z, -q.w) : q;

        /// <summary>The fraction k of rotation q (k may pass 1).</summary>
        internal static Quaternion Part(Quaternion q, float k)
        {
            float half = (float)Math.Acos(Mathf.Clamp(q.w, -1f, 1f));
            float sin = (float)Math.Sin(half);
            if (sin < 1e-6f) return Quaternion.identity;
            var axis = new Vector3(q.x / sin, q.y / sin, q.z / sin);
            return Quaternion.AngleAxis(2f * half * k * Mathf.Rad2Deg, axis);
        }
    }
}
