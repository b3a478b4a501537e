// Stand-in for DOTween: the Transform shortcuts (move, scale, rotate).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        FastBeyond360,
        WorldAxisAdd,
        LocalAxisAdd
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, x => target.position = Snap(x, snapping), endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = Snap(x, snapping);
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = Snap(x, snapping), endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = Snap(x, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.y, x =>
            {
                Vector3 p = target.localPosition;
                p.y = Snap(x, snapping);
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new RotateTweener(target, false, endValue, duration, mode));
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.Add(new RotateTweener(target, true, endValue, duration, mode));
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }
    }

    // Turns a transform by Euler angles. Fast: to endValue the short way round each axis;
    // FastBeyond360: from the start angles to endValue literally; the AxisAdd modes: endValue added
    // to the start rotation, about the world or the transform's own axes.
    internal sealed class RotateTweener : Tweener
    {
        Transform target;
        bool local;
        RotateMode mode;
        Vector3 endValue;
        Quaternion startRotation;
        Vector3 from;
        Vector3 by;

        internal RotateTweener(Transform target, bool local, Vector3 endValue, float duration, RotateMode mode)
        {
            this.target = target;
            this.local = local;
            this.endValue = endValue;
            this.duration = duration;
            this.mode = mode;
        }

        internal override void Startup()
        {
            startRotation = local ? target.localRotation : target.rotation;
            from = startRotation.eulerAngles;
            by = endValue - from;
            if (mode == RotateMode.Fast)
                by = new Vector3(Shortest(by.x), Shortest(by.y), Shortest(by.z));
        }

        internal override void ApplyEased(float e)
        {
            Quaternion q;
            if (mode == RotateMode.LocalAxisAdd)
                q = startRotation * Quaternion.Euler(endValue * e);
            else if (mode == RotateMode.WorldAxisAdd)
                q = Quaternion.Euler(endValue * e) * startRotation;
            else
                q = Quaternion.Euler(from + by * e);
            if (local)
                target.localRotation = q;
            else
                target.rotation = q;
        }

        // The same turn in -180..180 degrees.
        static float Shortest(float degrees)
        {
            degrees %= 360;
            if (degrees > 180)
                degrees -= 360;
            else if (degrees < -180)
                degrees += 360;
            return degrees;
        }
    }
}
