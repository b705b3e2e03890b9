// Stand-in for UnityEngine.Time: simulated, one fixed step a frame, no wall clock.
namespace UnityEngine
{
    public static class Time
    {
        private static double _time;
        private static double _unscaledTime;

        public static float timeScale = 1f;

        public static int frameCount { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time
        {
            get { return (float)_time; }
        }

        public static double timeAsDouble
        {
            get { return _time; }
        }

        public static float unscaledTime
        {
            get { return (float)_unscaledTime; }
        }

        /// <summary>
        /// Here this is the simulated unscaled time advanced by Advance, unlike Unity, where it
        /// reads the real clock since startup.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)_unscaledTime; }
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            _unscaledTime += step;
            _time += deltaTime;
        }
    }
}
