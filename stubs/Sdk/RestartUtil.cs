// Stand-in for the app restart helper (Java class com.aldano.Util.RestartUtil): records the call.
using UnityEngine;

namespace Sdk
{
    public class RestartUtil
    {
        private static readonly RestartUtil _instance = new RestartUtil();

        /// <summary>How many restarts the game asked for.</summary>
        public static int RestartCount;

        public static RestartUtil getInstance()
        {
            return _instance;
        }

        public void restart(string param)
        {
            Debug.Log("RestartUtil: restart " + param);
            ++RestartCount;
        }
    }
}
