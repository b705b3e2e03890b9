// Stand-in for the Sogou voice SDK (Java class com.sdk.sogoVoice.SogoVoice): accepts the calls.
using UnityEngine;

namespace Sdk
{
    public class SogoVoice
    {
        private static readonly SogoVoice _instance = new SogoVoice();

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
