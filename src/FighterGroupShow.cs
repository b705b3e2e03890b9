/*
 * Draws one FighterGroup as portraits, head icons, name, level, power and an optional soul
 * skeleton border. SetFighterGroup fills every part, UpdateCurFightPower refreshes only the texts
 * and border, and UpdateEnemyGroup draws the enemy group held by BattlePrepareMgr. The power
 * label's format depends on both the group type and BattlePrepareMgr.SystemType, so that manager
 * must already hold the current system when this draws. The type field decides whether the level
 * is merged into the name label or written to a separate levelLabel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CharactersShow.cs
/// 角色的头像 + 名称 + 战力显示组件
/// 属于用于大块的布局
/// </summary>
public class FighterGroupShow : MonoBehaviour
{
    public List<PortraitController> portraitList; //目前只能到3个 
    public List<CharacterHeadIcon> headList;
    /// <summary>
    /// MergeToName writes the level into nameLabel; any other value uses levelLabel, which Awake
    /// expects to be bound for Seperate.
    /// </summary>
    public FighterGroupNameLv type;

    public UILabel nameLabel;
    public UILabel fightPowerLabel;
    public UILabel levelLabel;
    public UISprite imgSkeletonBorder;

    void Awake()
    {
        if (portraitList == null || portraitList.Count < 1 || nameLabel == null || fightPowerLabel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("CharactersShow bind error");
            }
            return;
        }
        if (type == FighterGroupNameLv.Seperate && levelLabel == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("CharactersShow bind error");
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

    public void UpdateEnemyGroup()
    {
        FighterGroup enemyGroup = GameManager.Instance.BattlePrepareMgr.EnemyGroup;
        SetFighterGroup(enemyGroup);
    }

    private void SetCharactersInfo(FighterGroup group)
    {
        int power = Mathf.CeilToInt(group.GetFighterPower());
        BattleSystemType battleSystemType = GameManager.Instance.BattlePrepareMgr.SystemType;
        // Enemy groups in Mission, MemoryRoad, Unlimit and AdvanceTrial use a different power
        // format string; own groups and all other systems use the default one.
        if (group.GroupType == FighterGroupType.Enemy &&(battleSystemType == BattleSystemType.Mission || battleSystemType == BattleSystemType.MemoryRoad || battleSystemType == BattleSystemType.Unlimit || battleSystemType == BattleSystemType.AdvanceTrial))
        {
            fightPowerLabel.text = string.Format(LanUtil.GetLanStr(3838), power);
        }
        else
        {
            fightPowerLabel.text = string.Format(LanUtil.GetLanStr(3830), power);
        }

        string groupName = group.GroupName;
        int fighterCount = group.FighterList.Count;
        if (fighterCount > 1) groupName = string.Format(LanUtil.GetLanStr(3820), group.GroupName);
        if (imgSkeletonBorder != null)
        {
            // The border shows only when SoulSkeletonStage is above 0; its sprite is looked up by
            // that stage and left unchanged if no resource config is found.
            bool isSkeletonEnable = group.SoulSkeletonStage > 0;
            imgSkeletonBorder.gameObject.SetActive(isSkeletonEnable);
            if (isSkeletonEnable)
            {
                ResourceConfig resConfig;
                ResourceConfig.Resource res = ResourceConfig.GetResource(ResourceConfig.ResourceType.SoulSkeletonStage, group.SoulSkeletonStage, out resConfig);
                if (resConfig != null)
                {
                    imgSkeletonBorder.atlas = resConfig.IconAtlas;
                    imgSkeletonBorder.spriteName = res.iconSprite;
                }
            }
        }

        if (type == FighterGroupNameLv.MergeToName)
        {
            // A level of 0 or less is left out of the name.
            if (group.GroupLevel > 0)
                nameLabel.text = string.Format(LanUtil.GetLanStr(3829), groupName, group.GroupLevel);
            else
                nameLabel.text = groupName;
        }
        else
        {
            nameLabel.text = groupName;
            levelLabel.text = string.Format(LanUtil.GetLanStr(3814), group.GroupLevel.ToString());
        }
    }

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

    private void SetCharacterHeadIcon(List<FighterMin> characters)
    {
        for (int i = 0; i < headList.Count; i++)
        {
            if (i < characters.Count)
            {
                FighterMin fighter = characters[i];
                headList[i].UpdateHead(fighter.Id, fighter.Stage, fighter.GrowthLevel, true);
            }
            else
            {
                // Slots past the fighter count are set to the unknown state instead of being
                // hidden.
                headList[i].SetUnknowState();
            }
        }
    }
}
