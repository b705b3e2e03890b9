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
    }
}
