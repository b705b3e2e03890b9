// Stand-in for the Sogou voice SDK (Java class com.sdk.sogoVoice.SogoVoice): accepts the calls; only a
// test's own ReportVolume and ReportResult answer, as the SDK does, through UnitySendMessage.
using UnityEngine;

namespace Sdk
{
    public class SogoVoice
    {
        private static readonly SogoVoice _instance = new SogoVoice();

        /// <summary>A test's own call: the volume (0-100) heard while listening.</summary>
        public static void ReportVolume(int volume)
        {
            UnityPlayer.UnitySendMessage(SDKManager.SDK_OBJECT, "VoiceListenVolumChange", volume.ToString());
        }

        /// <summary>A test's own call: the text recognised once listening ended.</summary>
        public static void ReportResult(string text)
        {
            UnityPlayer.UnitySendMessage(SDKManager.SDK_OBJECT, "VoiceSpeechResult", text);
        }

        public static SogoVoice getInstance()
        {
            return _instance;
        }

        public void StartListen()
        {
            Debug.Log("SogoVoice: StartListen");
        }

        public void EndListen()
        {
            Debug.Log("SogoVoice: EndListen");
        }
    }
}
