// Stand-in for DOTween: tweens, tweeners and sequences, and how they move through time.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T pNewValue);

    public abstract class Tween
    {
        // This tween's own speed, multiplied with DOTween.timeScale.
        public float timeScale = 1;

        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal Ease easeType = Ease.OutQuad;
        internal float overshoot = 1.70158f;
        internal TweenCallback onComplete;
        internal Sequence sequence;
        internal float sequenceStart;
        internal bool active = true;
        internal bool playing = true;
        internal bool finished;
        internal float position;
        bool started;
        int completedLoops;

        // Float time summed frame by frame lands a hair short of the end; this much counts as there.
        const float Epsilon = 0.0001f;

        // Reads the start values; called once, when the delay is over.
        internal abstract void Startup();

        // Puts the target where it is loopTime seconds into a loop (0..duration).
        internal abstract void Apply(float loopTime);

        // Goes back to the start of a loop.
        internal virtual void Rewind()
        {
        }

        // The time it takes, delay and every loop included (one loop when infinite).
        internal float FullDuration
        {
            get { return delay + duration * (loops > 1 ? loops : 1); }
        }

        // Moves the tween to t seconds after it began; true when this call brings it to its end.
        internal bool Goto(float t)
        {
            if (finished)
                return false;
            position = t;
            if (t < delay)
                return false;
            if (!started)
            {
                started = true;
                Startup();
            }
            float run = t - delay;
            if (duration <= 0)
            {
                Apply(0);
                if (loops < 0)
                    return false;
                finished = true;
                return true;
            }
            int total = loops < 0 ? int.MaxValue : Math.Max(loops, 1);
            int loop = (int)((run + Epsilon) / duration);
            bool end = loop >= total;
            int lastLoop = end ? total - 1 : loop;
            while (completedLoops < lastLoop)
            {
                Apply(duration);
                Rewind();
                completedLoops++;
            }
            if (end)
            {
                Apply(duration);
                finished = true;
                return true;
            }
            Apply(Math.Max(0f, run - loop * duration));
            return false;
        }

        // Called by the updater each frame for a tween that runs alone.
        internal void Update(float dt)
        {
            if (Goto(position + dt * timeScale))
                Finish();
        }

        void Finish()
        {
            if (onComplete != null)
                onComplete();
            active = false;
            DOTween.Remove(this);
        }

        // Back to the beginning of its first loop, the start values kept.
        internal void Reset()
        {
            if (started)
                Apply(0);
            Rewind();
            finished = false;
            completedLoops = 0;
            position = 0;
        }

        public void Play()
        {
            playing = true;
        }

        public void Pause()
        {
            playing = false;
        }

        public bool IsActive()
        {
            return active;
        }

        public bool IsPlaying()
        {
            return active && playing;
        }

        // Jumps to the end and runs OnComplete; a tween that loops forever has no end.
        public void Complete()
        {
            if (!active || loops < 0)
                return;
            if (Goto(FullDuration))
                Finish();
        }

        public void Kill(bool complete = false)
        {
            if (!active)
                return;
            if (complete)
                Complete();
            active = false;
            DOTween.Remove(this);
        }
    }

    public abstract class Tweener : Tween
    {
        internal abstract void ApplyEased(float e);

        internal override void Apply(float loopTime)
        {
            float p = duration > 0 ? loopTime / duration : 1;
            ApplyEased(EaseManager.Evaluate(easeType, p, overshoot));
        }
    }

    // A tweener driving any value through a getter and a setter.
    internal sealed class TweenerCore<T> : Tweener
    {
        DOGetter<T> getter;
        DOSetter<T> setter;
        Func<T, T, float, T> lerp;
        T startValue;
        T endValue;

        internal TweenerCore(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void ApplyEased(float e)
        {
            setter(lerp(startValue, endValue, e));
        }
    }

    // Appended tweens play one after another; its own time runs linearly.
    public sealed class Sequence : Tween
    {
        List<Tween> children = new List<Tween>();

        internal Sequence()
        {
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            t.sequence = this;
            t.sequenceStart = duration;
            children.Add(t);
            duration += t.FullDuration;
            return this;
        }

        internal override void Startup()
        {
        }

        internal override void Apply(float loopTime)
        {
            for (int i = 0; i < children.Count; i++)
            {
                Tween c = children[i];
                float local = loopTime - c.sequenceStart;
                if (c.finished || local < 0)
                    continue;
                if (c.Goto(local) && c.onComplete != null)
                    c.onComplete();
            }
        }

        // Last first, so the first tween's start values are the ones left.
        internal override void Rewind()
        {
            for (int i = children.Count - 1; i >= 0; i--)
                children[i].Reset();
        }
    }
}
