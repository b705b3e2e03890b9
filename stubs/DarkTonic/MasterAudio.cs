// Stand-in for Dark Tonic's MasterAudio: sound groups are the children of the MasterAudio object
// in the scene (none unless created); nothing is played headless.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static bool SoundGroupExists(string soundGroupName)
        {
            MasterAudio ma = FindObjectOfType<MasterAudio>();
            return ma != null && !string.IsNullOrEmpty(soundGroupName) && ma.transform.Find(soundGroupName) != null;
        }

        /// <summary>True when the sound's group exists (the sound would be played); no audio headless.</summary>
        public static bool PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
        {
            return SoundGroupExists(sType);
        }
    }
}
