/*
 * When the panel starts opening, it fills in the current character's first piece of equipment.
 * Stat lines come from the rank-up config for that piece's StageId: each positive stat gets the
 * next free line, and unused lines are hidden. Skill rows are matched to breach configs by a
 * derived id and hidden where none exists. A character with no equipment gets every line and row
 * hidden.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装备: the current character's first equipment, one line a stat with its gain at the next
/// level, and the skills its breaches unlock.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class EquipmentPanel : MonoBehaviour
{
    /// <summary>
    /// At or above this level, each stat line is called with true as its last argument.
    /// </summary>
    public int maxLevel = 10;
    /// <summary>
    /// Filled in order; their count caps how many stats can be shown.
    /// </summary>
    public List<EquipUpgradeAttribute> attributeList;
    /// <summary>
    /// Row i shows the breach config with id EquipmentId * 100 + i + 1.
    /// </summary>
    public List<SkillLockState> skillList;

    void Awake()
    {
        // Runs on every opening, so the panel is refilled for whichever character is current at
        // that moment.
        GetComponent<OpenClosePanel>().OnOpenStartEvent += OnOpenPanelStart;
    }

    private void OnOpenPanelStart(object param)
    {
        MainPlayer player = GameManager.Instance.MainPlayer;
        List<Equipment> equipmentList = player.GetCharacterById(player.CurCharacter).EquipmentList;
        if (equipmentList.Count == 0)
        {
            // A character without equipment shows none.
            for (int i = 0; i < attributeList.Count; i++)
            {
                attributeList[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < skillList.Count; i++)
            {
                skillList[i].gameObject.SetActive(false);
            }
            return;
        }
        // Only the first piece of equipment is shown.
        Equipment equipment = equipmentList[0];
        ConfigManager configs = ConfigManager.Instance;
        // Looked up by the equipment's StageId; rank-up ids pack equipment and stage as
        // EquipmentRankupConfig.GetConfigId does.
        EquipmentRankupConfig config = configs.EquipStage.GetConfigById(equipment.StageId);
        CharacterAttributesMin attributes = config.Attributes;
        // values and types are parallel arrays, so each stat must sit at the same index in both.
        float[] values = { attributes.hp, attributes.sta, attributes.atk, attributes.def, attributes.crit, attributes.mp };
        AttributeType[] types = { AttributeType.Hp, AttributeType.Sta, AttributeType.Atk, AttributeType.Def, AttributeType.Crit, AttributeType.Mp };
        int line = 0;
        for (int i = 0; i < values.Length && line < attributeList.Count; i++)
        {
            // Stats of zero or less get no line.
            if (values[i] <= 0)
            {
                continue;
            }
            AttributeTypeValue typeValue;
            typeValue.type = (int)types[i];
            typeValue.value = values[i];
            attributeList[line].gameObject.SetActive(true);
            // line++ fills the current line, then moves on to the next.
            attributeList[line++].UpdateAttribute(config, typeValue, equipment, equipment.Level >= maxLevel);
        }
        // Hides the leftover lines, including any still showing from an earlier opening.
        for (; line < attributeList.Count; line++)
        {
            attributeList[line].gameObject.SetActive(false);
        }

        // The breaches of equipment 11 are the configs 1101, 1102, ...
        for (int i = 0; i < skillList.Count; i++)
        {
            EquipmentBreachConfig breach = configs.EquipBreach.GetConfigById(equipment.Info.EquipmentId * 100 + i + 1);
            // A null lookup (no breach at that index) hides the row.
            skillList[i].gameObject.SetActive(breach != null);
            if (breach != null)
            {
                skillList[i].UpdateInfo(breach, equipment.Stage, false);
            }
        }
    }
}
