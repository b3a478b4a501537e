// Stand-in for the Unity engine: Time, the game clock, advanced 1/60 s a frame by the engine loop.
namespace UnityEngine
{
    public static class Time
    {
        const float Frame = 1f / 60f;
        internal static double now;
        static int frames;

        public static float timeScale = 1;

        public static float deltaTime => Frame * timeScale;
        public static float unscaledDeltaTime => Frame;
        public static float smoothDeltaTime => deltaTime;
        public static float fixedDeltaTime => Frame;
        public static float time => (float)now;
        public static int frameCount => frames;

        internal static void Advance()
        {
            frames++;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            frames = 0;
            timeScale = 1;
        }
    }
}
