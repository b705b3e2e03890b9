// Stand-in for PlayMaker's PlayMakerFSM and ActionUtils: named state machines on an object. Their
// graphs, which decide in the actor prefabs who attacks whom and when, are not here; this file
// stands in for the one that drives a fighter (PlayerBehaviorSimulateFSM): while its scaled time
// runs, each enabled one finds the nearest enabled one of the same name on an object with another
// tag (the other camp) and sends its own object "AttackTarget" with that object, as PlayMaker's
// Find Closest and Send Message actions do. A fighter that dies or is held gets its FSM disabled
// by the game.
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public const string BEHAVIOR_SIMULATE_FSM = "PlayerBehaviorSimulateFSM";

    public string FsmName { get; set; }

    private void Update()
    {
        if (FsmName != BEHAVIOR_SIMULATE_FSM || Time.timeScale == 0f)
        {
            return;
        }
        PlayMakerFSM closest = null;
        float closestDistance = float.MaxValue;
        foreach (PlayMakerFSM other in FindObjectsOfType<PlayMakerFSM>())
        {
            if (!other.enabled || other.FsmName != FsmName || other.gameObject.tag == gameObject.tag)
            {
                continue;
            }
            float distance = (other.transform.position - transform.position).sqrMagnitude;
            if (distance < closestDistance)
            {
                closest = other;
                closestDistance = distance;
            }
        }
        if (closest != null)
        {
            gameObject.SendMessage("AttackTarget", closest.gameObject);
        }
    }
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
