using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tip shown beside a clicked level of the explore map: level name, enemy team and the fork
/// conditions of the level.
/// </summary>
public class ExploreMapItemTip : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel enemyNameLabel;
    public UILabel fightPowerLabel;
    public UILabel enemyInfoLabel;
    public UILabel forkLabel;

    void Awake()
    {
        if (nameLabel == null || enemyNameLabel == null || fightPowerLabel == null ||
            enemyInfoLabel == null || forkLabel == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapItemTip component not bind!");
        }
    }

    public void SetTipInfo(int levelId)
    {
        ExploreCopyConfig cfg = ExploreMgr.GetExploreCopyConfig(levelId);
        nameLabel.text = LanUtil.GetLanStr(cfg.CopyName);
        enemyNameLabel.text = LanUtil.GetLanStr(cfg.EnemyTeamName);
        fightPowerLabel.text = cfg.EnemyFightPower.ToString();
        enemyInfoLabel.text = LanUtil.GetLanStr(cfg.EnemyInfo);

        List<string> forkTips = GameManager.Instance.ExploreMgr.GetMapForkTipsList(levelId);
        forkLabel.gameObject.SetActive(forkTips.Count > 0);
        forkLabel.text = string.Join("\n", forkTips.ToArray());
    }
}
