// Stand-in for DOTween: the ease types and their curves (Robert Penner's equations).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only some of DOTween's ease types are declared here. DOTween also has Unset ahead of Linear,
    /// plus InOutCirc, the Expo eases, InBounce, InOutBounce and Flash, so the numbers behind these
    /// names differ from DOTween's.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad, InOutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart,
        InCirc, OutCirc,
        InBack, OutBack, InOutBack,
        InElastic, OutElastic, InOutElastic,
        OutBounce
    }

    internal static class EaseManager
    {
        const double HalfPi = Math.PI / 2;

        // Eased progress for t in 0..1. s is the overshoot of the Back eases and the amplitude of
        // the Elastic ones.
        internal static float Evaluate(Ease ease, float t, float s)
        {
            if (t <= 0)
                return 0;
            if (t >= 1)
                return 1;
            double u = 1 - t;
            switch (ease)
            {
                case Ease.InSine: return (float)(1 - Math.Cos(t * HalfPi));
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return (float)(1 - u * u);
                case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : (float)(1 - Math.Pow(2 * u, 2) / 2);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return (float)(1 - u * u * u);
                case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : (float)(1 - Math.Pow(2 * u, 3) / 2);
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return (float)(1 - Math.Pow(u, 4));
                case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : (float)(1 - Math.Pow(2 * u, 4) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - u * u);
                case Ease.InBack: return (s + 1) * t * t * t - s * t * t;
                case Ease.OutBack: return (float)(1 - ((s + 1) * u * u * u - s * u * u));
                case Ease.InOutBack:
                {
                    double c = s * 1.525;
                    double x = 2.0 * t;
                    if (x < 1)
                        return (float)(x * x * ((c + 1) * x - c) / 2);
                    x -= 2;
                    return (float)((x * x * ((c + 1) * x + c) + 2) / 2);
                }
                case Ease.InElastic: return (float)-Elastic(t - 1.0, s, 0.3, false);
                case Ease.OutElastic: return (float)(Elastic(t, s, 0.3, true) + 1);
                case Ease.InOutElastic:
                {
                    double x = 2.0 * t - 1;
                    if (x < 0)
                        return (float)(-0.5 * Elastic(x, s, 0.45, false));
                    return (float)(0.5 * Elastic(x, s, 0.45, true) + 1);
                }
                case Ease.OutBounce: return OutBounce(t);
                default: return t;
            }
        }

        // a * 2^(+-10x) * sin((x - shift) * 2pi / period): the wave growing into InElastic's end
        // (x <= 0) or dying out of OutElastic's start (x >= 0). An amplitude under 1 counts as 1.
        static double Elastic(double x, double a, double period, bool dying)
        {
            double shift;
            if (a < 1)
            {
                a = 1;
                shift = period / 4;
            }
            else
                shift = period / (2 * Math.PI) * Math.Asin(1 / a);
            return a * Math.Pow(2, dying ? -10 * x : 10 * x) * Math.Sin((x - shift) * 2 * Math.PI / period);
        }

        static float OutBounce(float t)
        {
            const float n = 7.5625f;
            const float d = 2.75f;
            if (t < 1 / d)
                return n * t * t;
            if (t < 2 / d)
            {
                t -= 1.5f / d;
                return n * t * t + 0.75f;
            }
            if (t < 2.5f / d)
            {
                t -= 2.25f / d;
                return n * t * t + 0.9375f;
            }
            t -= 2.625f / d;
            return n * t * t + 0.984375f;
        }
    }
}
