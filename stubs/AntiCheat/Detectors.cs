// Stand-in for Anti-Cheat Toolkit's detectors (CodeStage.AntiCheat.Detectors): detection starts and
// stays quiet; the callback is kept for the one that would raise it.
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
    }

    public static class ObscuredCheatingDetector
    {
        internal static UnityAction Callback;

        public static void StartDetection(UnityAction callback)
        {
            Callback = callback;
        }
    }
}
