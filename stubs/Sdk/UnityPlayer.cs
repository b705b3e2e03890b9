// Stand-in for com.unity3d.player.UnityPlayer.UnitySendMessage, the path by which the Android SDKs
// answer the game: the message reaches the named GameObject's behaviours on the frame loop.
using UnityEngine;

namespace Sdk
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Engine.EndOfFrame.Add(delegate
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null)
                {
                    Debug.LogWarning("UnitySendMessage: no object " + objectName);
                    return;
                }
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                {
                    if (mb.gameObject == go)
                    {
                        Engine.Send(mb, methodName, message);
                    }
                }
            });
        }
    }
}
