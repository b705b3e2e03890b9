/*
 * Fills the explore battle panel with portraits, head icons, and name, level and power labels.
 * SetFighterGroup draws everything from a FighterGroup's fighter list. SetEnemyFighter draws
 * portraits and heads from ExploreMgr.BossList and takes only the labels from the group. Portrait
 * and head slots are fixed lists bound in the editor; fighters beyond the slot count are not
 * drawn, and unused slots are hidden or reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExploreBattle : MonoBehaviour
{
    public List<PortraitController> portraitList; //目前只能到3个
    public List<ExploreCharacterHead> headList; //目前只能到6个
    public UILabel nameLabel;
    public UILabel levelLabel;
    public UILabel fightPowerLabel;

    void Awake()
    {
        if (nameLabel == null || levelLabel == null || fightPowerLabel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("ExploreBattle bind error!");
            }
            return;
        }
    }

    public void SetFighterGroup(FighterGroup group)
    {
        SetCharactersPortrait(group.FighterList);
        SetCharacterHeadIcon(group.FighterList);
        SetCharactersInfo(group);
    }

    public void SetEnemyFighter(FighterGroup group)
    {
        SetCharactersPortrait();
        SetCharacterHeadIcon();
        SetEnemyInfo(group);
    }

    private void SetEnemyInfo(FighterGroup group)
    {
        // Enemy power goes to the format string unrounded, whereas SetCharactersInfo rounds it up.
        fightPowerLabel.text = string.Format(LanUtil.GetLanStr(3830), group.GetFighterPower());
        // The enemy name always goes through the group-name format, whatever the fighter count.
        nameLabel.text = string.Format( LanUtil.GetLanStr(3820), group.GroupName );
        levelLabel.text = string.Format( LanUtil.GetLanStr(3814), group.GroupLevel );
    }

    private void SetCharactersInfo(FighterGroup group)
    {
        // Power is rounded up, e.g. 1234.2 shows as 1235.
        int power = Mathf.CeilToInt(group.GetFighterPower());
        fightPowerLabel.text = string.Format(LanUtil.GetLanStr(3830), power);
        string groupName = group.GroupName;
        int fighterCount = group.FighterList.Count;
        // Only groups of more than one fighter use the group-name format; a single fighter shows
        // the plain name.
        if (fighterCount > 1) groupName = string.Format(LanUtil.GetLanStr(3820), group.GroupName);
        nameLabel.text = groupName;
        levelLabel.text = string.Format(LanUtil.GetLanStr(3814), group.GroupLevel.ToString());
    }

    /// <summary>
    /// Refreshes only the labels and leaves portraits and heads as they are.
    /// </summary>
    public void UpdateCurFightPower(FighterGroup group)
    {
        SetCharactersInfo(group);
    }

    private void SetCharactersPortrait(List<FighterMin> characters)
    {
        for (int i = 0; i < portraitList.Count; i++)
        {
            PortraitController portrait = portraitList[i];
            if (i < characters.Count)
            {
                FighterMin fighter = characters[i];
                // A shielded id skips its slot without changing the slot's active state, so the
                // slot keeps whatever it showed before.
                if (Global.IsShieldId(fighter.Id)) continue;
                portrait.gameObject.SetActive(true);
                int resId = fighter.GetPortraitResId();
                portrait.SetPortrait(PortraitController.ResourceConfigType.CharacterResourceConfig, ResourceConfig.ResourceType.None, resId, fighter.Stage, 0, false);
            }
            else
            {
                portrait.gameObject.SetActive(false);
            }
        }
    }

    private void SetCharactersPortrait()
    {
        List<CharcaterLeftHpBean> bossList = GameManager.Instance.ExploreMgr.BossList;
        ConfigManager configMgr = ConfigManager.Instance;
        for (int i = 0; i < portraitList.Count; i++)
        {
            PortraitController portrait = portraitList[i];
            if (i < bossList.Count)
            {
                int charId = bossList[i].CharacterId;
                portrait.gameObject.SetActive(true);
                // The portrait resource comes from the character config for the boss id and is
                // drawn at the boss's own stage.
                int resId = configMgr.Character.GetConfigById(charId).ResourceId;
                portrait.SetPortrait(PortraitController.ResourceConfigType.CharacterResourceConfig, ResourceConfig.ResourceType.None, resId, bossList[i].Stage, 0, false);
            }
            else
            {
                portrait.gameObject.SetActive(false);
            }
        }
    }

    private void SetCharacterHeadIcon(List<FighterMin> characters)
    {
        for (int i = 0; i < headList.Count; i++)
        {
            if (i < characters.Count)
            {
                FighterMin fighter = characters[i];
                headList[i].UpdateHead(fighter.Id, fighter.Stage, fighter.GrowthLevel);
            }
            else
            {
                // Empty slots are reset by passing id, stage and growth as 0.
                headList[i].UpdateHead(0, 0, 0);
            }
        }
    }

    private void SetCharacterHeadIcon()
    {
        List<CharcaterLeftHpBean> bossList = GameManager.Instance.ExploreMgr.BossList;
        // Heads are filled only when the boss count equals the head slot count exactly; otherwise
        // every head keeps its previous state.
        if (bossList.Count != headList.Count)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("bossList:{0} can't match headList:{1}", bossList.Count, headList.Count));
            }
            
            return;
        }
        for (int i = 0; i < headList.Count; i++)
        {
            CharcaterLeftHpBean boss = bossList[i];
            headList[i].UpdateHead(boss.CharacterId, boss.Stage, boss.GrowthLevel);
        }
    }
}
