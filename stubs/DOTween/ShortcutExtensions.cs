// Stand-in for DOTween's shortcut extensions (DOMove, DOMoveX, DOScale, DORotate, DOJump, DOPunchScale, DOShakePosition, DOColor).
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static Vector3 Snap(Vector3 v, bool snapping) => snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;

        static Tweener Make(Object target, float duration, Action<Tweener> startup, Action<float> apply)
        {
            var t = new Tweener(target, duration) { apply = apply };
            t.startup = () => startup(t);
            return DOTween.Add(t);
        }

        static Tweener To(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration, bool snapping)
        {
            Vector3 from = default, to = end;
            return Make(target, duration, t => { from = get(); to = t.isRelative ? from + end : end; },
                k => set(Snap(Vector3.LerpUnclamped(from, to, k), snapping)));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
            => To(target, () => target.position, v => target.position = v, endValue, duration, snapping);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0, to = endValue;
            return Make(target, duration, t => { from = target.position.x; to = t.isRelative ? from + endValue : endValue; },
                k => { var p = target.position; p.x = from + (to - from) * k; if (snapping) p.x = Mathf.Round(p.x); target.position = p; });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion from = Quaternion.identity, to = Quaternion.identity;
            return Make(target, duration,
                t => { from = target.rotation; to = t.isRelative ? from * Quaternion.Euler(endValue) : Quaternion.Euler(endValue); },
                k => target.rotation = mode == RotateMode.LocalAxisAdd ? from * Quaternion.Euler(endValue * k) : Quaternion.SlerpUnclamped(from, to, k));
        }

        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            Vector3 from = default, to = endValue;
            int jumps = Math.Max(1, numJumps);
            var move = Make(target, duration, t => { from = target.position; to = t.isRelative ? from + endValue : endValue; },
                k =>
                {
                    float s = k >= 1f ? 0f : k * jumps - Mathf.Floor(k * jumps);
                    target.position = Snap(Vector3.LerpUnclamped(from, to, k) + Vector3.up * (jumpPower * 4f * s * (1f - s)), snapping);
                }).SetEase(Ease.Linear);
            return DOTween.Sequence().Append(move).SetEase(Ease.OutQuad);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 from = default;
            float bounce = Mathf.Clamp01(elasticity);
            int waves = Math.Max(1, vibrato);
            return Make(target, duration, t => from = target.localScale, k =>
            {
                float f = k >= 1f ? 0f : Mathf.Sin(k * Mathf.PI * 2f * waves) * (1f - k);
                target.localScale = from + punch * (f < 0 ? f * bounce : f);
            });
        }

        /// <summary>
        /// randomness is ignored here, and each offset takes random per-axis factors in -1..1.
        /// DOTween uses randomness to limit how far each shake direction turns.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f,
            bool snapping = false, bool fadeOut = true)
        {
            Vector3 from = default;
            Vector3[] offsets = null;
            return Make(target, duration, t =>
            {
                from = target.position;
                int n = Math.Max(2, (int)(vibrato * duration));
                offsets = new Vector3[n + 1];
                for (int i = 1; i < n; i++)
                {
                    var r = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f));
                    offsets[i] = Vector3.Scale(strength, r) * (fadeOut ? 1f - (float)i / n : 1f);
                }
            }, k =>
            {
                int n = offsets.Length - 1;
                float seg = Mathf.Clamp01(k) * n;
                int i = Math.Min((int)seg, n - 1);
                target.position = Snap(from + Vector3.LerpUnclamped(offsets[i], offsets[i + 1], seg - i), snapping);
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            Color from = default, to = endValue;
            return Make(target, duration, t => { from = target.color; to = t.isRelative ? from + endValue : endValue; },
                k => target.color = Color.LerpUnclamped(from, to, k));
        }
    }
}
