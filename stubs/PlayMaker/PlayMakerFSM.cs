// Stand-in for PlayMaker's PlayMakerFSM and ActionUtils: named state machines on an object (their
// graphs are not run headless).
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public string FsmName { get; set; }
}

public static class ActionUtils
{
    /// <summary>The state machine of that name on the object, or null.</summary>
    public static PlayMakerFSM GetGameObjectFsm(GameObject go, string fsmName)
    {
        foreach (PlayMakerFSM fsm in go.GetComponentsInChildren<PlayMakerFSM>(true))
        {
            if (fsm.gameObject == go && fsm.FsmName == fsmName)
            {
                return fsm;
            }
        }
        return null;
    }
}
