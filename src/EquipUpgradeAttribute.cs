/*
 * Draws one equipment attribute line: its value at the current level and, unless at max level, the
 * gain at the next level. Flat attributes are rounded up to integers, while percent attributes are
 * passed unrounded as floats. A base value of zero or less hides the label's GameObject.
 */
using UnityEngine;

public class EquipUpgradeAttribute : MonoBehaviour {
    public UILabel labAttr;

    void Awake () {
        if (labAttr == null && Global.DEBUG) {
            Debug.LogWarning("EquipUpgradeAttribute bind error");
        }
    }

    public void UpdateAttribute (EquipmentRankupConfig config, AttributeTypeValue typeValue, Equipment equipment, bool isMaxLevel) {
        if (typeValue.value > 0) {
            // Current value is the base value times the growth ratio for the equipment's level,
            // stage and growth level; the next value uses level + 1.
            float curValue = typeValue.value * Equipment.GetGrowthRatio(equipment.Level, equipment.Stage, equipment.GrowthLevel);
            if (!isMaxLevel) {
                float nextValue = typeValue.value * Equipment.GetGrowthRatio(equipment.Level + 1, equipment.Stage, equipment.GrowthLevel);
                if (!AttributeUtil.IsPercent((AttributeType)typeValue.type)) {
                    // Example: current 120.2 and next 125.6 give added = ceil(5.4) = 6 and the
                    // text shows 121 and 6; an added of 0 falls back to the value-only string.
                    int added = Mathf.CeilToInt(nextValue - curValue);
                    if (added > 0) {
                        labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId2((AttributeType)typeValue.type)), Mathf.CeilToInt(curValue), added);
                    }
                    else {
                        labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId3((AttributeType)typeValue.type)), Mathf.CeilToInt(curValue));
                    }
                }else {
                    // Percent attributes keep the unrounded difference, and a gain of zero or less
                    // uses the value-only string.
                    float added = nextValue - curValue;
                    if (added > 0f) {
                        labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId2((AttributeType)typeValue.type)), curValue, added);
                    }else {
                        labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId3((AttributeType)typeValue.type)), curValue);
                    }
                }
                
            }
            else {
                // At max level only the current value is shown, rounded up for flat attributes.
                if (!AttributeUtil.IsPercent((AttributeType)typeValue.type)) {
                    labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId3((AttributeType)typeValue.type)), Mathf.CeilToInt(curValue));
                }else {
                    labAttr.text = string.Format(LanUtil.GetLanStr(CharacterAttributes.GetAttributeNameId3((AttributeType)typeValue.type)),curValue);
                }
                
            }
        }
        else {
            labAttr.gameObject.SetActive(false);
        }
    }
}
