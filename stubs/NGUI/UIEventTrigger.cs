// Stand-in for NGUI's UIEventTrigger: its onClick delegates run on the "OnClick" message.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
