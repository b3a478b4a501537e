// Stand-in for the Unity engine: ParticleSystem, an emitter's play state and settings (no particles are drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startLifetime = 1;
        // Seconds it emits; one that does not loop stops by itself after them.
        public float duration = 5;
        public bool loop = true;
        bool playing, paused, everPlayed;
        double stoppedAt, playedSince;
        float playedBefore;
        CollisionModule collisionModule = new CollisionModule();

        public bool isPlaying { get { EndIfDone(); return playing; } }
        public bool isPaused => paused;

        // Seconds of game time played since the start, paused time left out.
        public float time
        {
            get { EndIfDone(); return played; }
            set { playedBefore = value; playedSince = Time.now; }
        }

        float played => playing ? playedBefore + (float)(Time.now - playedSince) : playedBefore;

        // A system that does not loop stops when it has played its duration.
        void EndIfDone()
        {
            if (!playing || loop || played < duration) return;
            stoppedAt = playedSince + duration - playedBefore;
            playedBefore = duration;
            playing = false;
        }

        public CollisionModule collision => collisionModule;

        public void Play()
        {
            EndIfDone();
            if (playing) return;
            if (!paused) playedBefore = 0;
            playing = true;
            paused = false;
            everPlayed = true;
            playedSince = Time.now;
        }

        public void Pause()
        {
            EndIfDone();
            if (!playing) return;
            playedBefore = played;
            playing = false;
            paused = true;
        }

        public void Stop()
        {
            EndIfDone();
            if (!playing && !paused) return;
            playedBefore = played;
            playing = false;
            paused = false;
            stoppedAt = Time.now;
        }

        // True while playing or paused, and for startLifetime seconds after Stop, while its last particles live.
        public bool IsAlive()
        {
            EndIfDone();
            return playing || paused || (everPlayed && Time.now < stoppedAt + startLifetime);
        }

        // The planes particles bounce off, by index.
        public class CollisionModule
        {
            List<Transform> planes = new List<Transform>();

            public void SetPlane(int index, Transform plane)
            {
                while (planes.Count <= index) planes.Add(null);
                planes[index] = plane;
            }

            public Transform GetPlane(int index) => index < planes.Count ? planes[index] : null;
        }
    }
}
