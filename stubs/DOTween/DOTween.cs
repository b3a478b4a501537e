// Stand-in for DOTween: the DOTween entry points, the chained settings and the hidden updater that advances tweens each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        // Speed of every tween.
        public static float timeScale = 1;

        static DOTweenComponent updater;

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float>(getter, setter, endValue, duration, LerpFloat));
        }

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2>(getter, setter, endValue, duration, LerpVector2));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new TweenerCore<Vector3>(getter, setter, endValue, duration, LerpVector3));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Add(new TweenerCore<Color>(getter, setter, endValue, duration, LerpColor));
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        // Puts a new tween in the running list, making the updater first when there is none
        // (none yet, or the engine has destroyed it: its tweens went with it).
        internal static T Add<T>(T t) where T : Tween
        {
            if (updater == null)
            {
                GameObject go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                updater = go.AddComponent<DOTweenComponent>();
            }
            updater.tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            if (updater != null)
                updater.tweens.Remove(t);
        }

        // Unclamped, so that Back and Elastic eases overshoot the end value.
        static float LerpFloat(float a, float b, float e)
        {
            return a + (b - a) * e;
        }

        static Vector2 LerpVector2(Vector2 a, Vector2 b, float e)
        {
            return a + (b - a) * e;
        }

        static Vector3 LerpVector3(Vector3 a, Vector3 b, float e)
        {
            return a + (b - a) * e;
        }

        static Color LerpColor(Color a, Color b, float e)
        {
            return a + (b - a) * e;
        }
    }

    // Each setting returns the tween itself with its own type, so calls chain.
    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t.SetEase(ease, 1.70158f);
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            t.easeType = ease;
            t.overshoot = overshoot;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // -1 loops forever; each loop restarts from the start values.
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }
    }

    // The hidden object's component: moves every running, unpaused tween on by the frame's time.
    internal sealed class DOTweenComponent : MonoBehaviour
    {
        internal List<Tween> tweens = new List<Tween>();

        void Update()
        {
            float dt = Time.deltaTime * DOTween.timeScale;
            Tween[] now = tweens.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                if (now[i].active && now[i].playing)
                    now[i].Update(dt);
            }
        }
    }
}
