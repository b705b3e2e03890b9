/*
 * Contract for objects that register for named custom events, check whether they subscribe to a
 * name, and receive each event with a world-space origin point.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public interface ICustomEventReceiver
    {
        void CheckForIllegalCustomEvents();
        void ReceiveEvent(string customEventName, Vector3 originPoint);
        bool SubscribesToEvent(string customEventName);
        void RegisterReceiver();
        void UnregisterReceiver();
        IList<AudioEventGroup> GetAllEvents();
    }
}
