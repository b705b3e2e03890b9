/*
 * Shows or hides a fight power object on the battle screen according to the battle system type;
 * Awake only logs a debug warning when the object is not bound.
 */
using UnityEngine;

public class EnemyShowSpecState : MonoBehaviour
{
    public GameObject fightPowerObj;
    // Use this for initialization
    public void Awake()
    {

        if (fightPowerObj == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("EnemyShowSpecState bind error");
            }
            return;
        }
    }
    /// <summary>
    /// 切换战斗界面显示状态
    /// </summary>
    public void UpdateState(BattleSystemType type)
    {
        // Visible only for SoulTrial, Mission, MemoryRoad, Unlimit and AdvanceTrial; any other
        // type hides it.
        fightPowerObj.SetActive(type == BattleSystemType.SoulTrial ||
                type == BattleSystemType.Mission
                || type == BattleSystemType.MemoryRoad
                || type == BattleSystemType.Unlimit
                || type == BattleSystemType.AdvanceTrial);
    }
}
