// Stand-in for Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors): detection starts and
// stays quiet; only a test's own Detect call raises a detection.
using UnityEngine.Events;

namespace CodeStage.AntiCheat.Detectors
{
    public static class SpeedHackDetector
    {
        internal static UnityAction Callback;

        public static void StartDetection(UnityAction callback)
        {
            Callback = callback;
        }

        /// <summary>A test's own call: the detector reports what it detects.</summary>
        public static void Detect()
        {
            if (Callback != null)
            {
                Callback();
            }
        }
    }

    public static class ObscuredCheatingDetector
    {
        internal static UnityAction Callback;

        public static void StartDetection(UnityAction callback)
        {
            Callback = callback;
        }

        /// <summary>A test's own call: the detector reports what it detects.</summary>
        public static void Detect()
        {
            if (Callback != null)
            {
                Callback();
            }
        }
    }
}
