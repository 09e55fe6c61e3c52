// Stand-in for DOTween's Ease and RotateMode enums, with the easing curves they name.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's Ease also has the Flash eases and INTERNAL_ values, which this enum lacks.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
    }

    /// <summary>
    /// DOTween's RotateMode also has FastBeyond360 and WorldAxisAdd; only these two exist here.
    /// </summary>
    public enum RotateMode { Fast = 0, LocalAxisAdd = 3 }

    static class Eases
    {
        const float Pi = MathF.PI, B1 = 1.70158f, B2 = B1 * 1.525f, E1 = 2 * Pi / 3, E2 = 2 * Pi / 4.5f;
        static float P(float x, int n) => MathF.Pow(x, n);

        internal static float Evaluate(Ease e, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (e)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1 - MathF.Cos(t * Pi / 2);
                case Ease.OutSine: return MathF.Sin(t * Pi / 2);
                case Ease.InOutSine: return (1 - MathF.Cos(Pi * t)) / 2;
                case Ease.InQuad: return P(t, 2);
                case Ease.InOutQuad: return InOut(t, 2);
                case Ease.InCubic: return P(t, 3);
                case Ease.OutCubic: return 1 - P(1 - t, 3);
                case Ease.InOutCubic: return InOut(t, 3);
                case Ease.InQuart: return P(t, 4);
                case Ease.OutQuart: return 1 - P(1 - t, 4);
                case Ease.InOutQuart: return InOut(t, 4);
                case Ease.InQuint: return P(t, 5);
                case Ease.OutQuint: return 1 - P(1 - t, 5);
                case Ease.InOutQuint: return InOut(t, 5);
                case Ease.InExpo: return MathF.Pow(2, 10 * t - 10);
                case Ease.OutExpo: return 1 - MathF.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? MathF.Pow(2, 20 * t - 10) / 2 : (2 - MathF.Pow(2, 10 - 20 * t)) / 2;
                case Ease.InCirc: return 1 - MathF.Sqrt(1 - t * t);
                case Ease.OutCirc: return MathF.Sqrt(1 - P(t - 1, 2));
                case Ease.InOutCirc: return t < 0.5f ? (1 - MathF.Sqrt(1 - P(2 * t, 2))) / 2 : (MathF.Sqrt(1 - P(2 - 2 * t, 2)) + 1) / 2;
                case Ease.InElastic: return -MathF.Pow(2, 10 * t - 10) * MathF.Sin((10 * t - 10.75f) * E1);
                case Ease.OutElastic: return MathF.Pow(2, -10 * t) * MathF.Sin((10 * t - 0.75f) * E1) + 1;
                case Ease.InOutElastic:
                    return t < 0.5f ? -MathF.Pow(2, 20 * t - 10) * MathF.Sin((20 * t - 11.125f) * E2) / 2
                                    : MathF.Pow(2, 10 - 20 * t) * MathF.Sin((20 * t - 11.125f) * E2) / 2 + 1;
                case Ease.InBack: return (B1 + 1) * P(t, 3) - B1 * t * t;
                case Ease.OutBack: return 1 + (B1 + 1) * P(t - 1, 3) + B1 * P(t - 1, 2);
                case Ease.InOutBack:
                    return t < 0.5f ? P(2 * t, 2) * ((B2 + 1) * 2 * t - B2) / 2
                                    : (P(2 * t - 2, 2) * ((B2 + 1) * (2 * t - 2) + B2) + 2) / 2;
                case Ease.InBounce: return 1 - OutBounce(1 - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? (1 - OutBounce(1 - 2 * t)) / 2 : (1 + OutBounce(2 * t - 1)) / 2;
                default: return 1 - P(1 - t, 2);
            }
        }

        static float InOut(float t, int n) => t < 0.5f ? MathF.Pow(2, n - 1) * P(t, n) : 1 - P(2 - 2 * t, n) / 2;

        static float OutBounce(float t)
        {
            const float n = 7.5625f, d = 2.75f;
            if (t < 1 / d) return n * t * t;
            if (t < 2 / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
            if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
