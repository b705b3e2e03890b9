// Stand-in for the 4399 SDK (Java class com.u8.sdk.FourThreeSDK): accepts the real-name check call.
using UnityEngine;

namespace Sdk
{
    public class FourThreeSDK
    {
        private static readonly FourThreeSDK _instance = new FourThreeSDK();

        public static FourThreeSDK getInstance()
        {
            return _instance;
        }

        public void shimingCheck()
        {
            Debug.Log("FourThreeSDK: shimingCheck");
        }
    }
}
