/*
 * Restarts the app on Android by calling restart on a Java singleton through JNI. The using blocks
 * release both Java references.
 */
using UnityEngine;

public static class RestartUtil
{
	public static void Restart()
	{
		using (AndroidJavaClass realfile = new AndroidJavaClass("com.aldano.Util.RestartUtil"))
		{
			using (AndroidJavaObject restartObj = realfile.CallStatic<AndroidJavaObject>("getInstance"))
			{
				restartObj.Call("restart", string.Empty);
			}//end using
		}//end using
	}
}
