/*
 * Shows one passive skill granted by an equipment breach: its icon, an unlock-level line and its
 * name. Clicking it opens the skill tips panel. UpdateInfo fills the widgets from an
 * EquipmentBreachConfig and the current level. It also fires effectEvent when a breach has just
 * reached the level that unlocks this skill.
 */
using System.Text;
using UnityEngine;

public class SkillLockState : MonoBehaviour
{
    public UISprite imgSkillIcon;
    public UILabel labUnlockLevel;
    public UILabel labSkillName;

    /// <summary>
    /// Optional button on the same object. When present, its normalSprite is kept in step with the
    /// icon.
    /// </summary>
    private UIButton btnIcon;

    private int _skillId;

    public EventDelegate effectEvent;

    #region Mono
    private void Awake()
    {
        btnIcon = GetComponent<UIButton>();
    }
    #endregion

    #region public
    public void UpdateInfo(EquipmentBreachConfig config, int level, bool isBreach)
    {
        _skillId = config.ActivateSkill;
        ResourceConfig skillResConfig = null;
        ResourceConfig.Resource skillRes = ResourceConfig.GetResource(
            ResourceConfig.ResourceType.PassiveSkill, _skillId, out skillResConfig);

        if (skillRes != null)
        {
            imgSkillIcon.atlas = skillResConfig.IconAtlas;
            imgSkillIcon.spriteName = skillRes.iconSprite;
            if (btnIcon != null)
            {
                btnIcon.normalSprite = skillRes.iconSprite;
            }
        }
        // While the config's BreachLevel is at or above the given level, the label shows
        // BreachLevel + 1. For example, BreachLevel 2 at level 1 or 2 shows 3. Otherwise the label
        // is hidden and the icon's custom material cleared.
        if (config.BreachLevel >= level)
        {
            StringBuilder sb = Global.defaultStringBuilder;
            sb.Clear();
            labUnlockLevel.text = sb.AppendFormat(LanUtil.GetLanStr(2443), config.BreachLevel + 1).ToString();
            SoulAbilityConfig skillConfig = ConfigManager.Instance.SoulAbility.GetConfigById(_skillId);
            if (skillConfig != null)
            {
                sb.Clear();
                labSkillName.text = sb.AppendFormat(LanUtil.GetLanStr(2442), LanUtil.GetLanStr(skillConfig.Name)).ToString();
                labUnlockLevel.gameObject.SetActive(true);
            }
            else
            {
                labUnlockLevel.gameObject.SetActive(false);
            }
            labUnlockLevel.gameObject.SetActive(true);
        }
        else
        {
            labUnlockLevel.gameObject.SetActive(false);
            imgSkillIcon.CustomMaterial = null;
        }

        // The effect fires only on a breach that lands exactly on BreachLevel + 1. For example,
        // BreachLevel 2 fires at level 3.
        if (isBreach && level == config.BreachLevel + 1)
        {
            if (effectEvent != null)
            {
                effectEvent.Execute();
            }
        }

    }
    #endregion

    #region private
    private void OnClick()
    {
        UIManager uiMgr = UIManager.Instance;
        // Uses the skill id stored by the last UpdateInfo.
        uiMgr.OpenPanel(PanelType.SimpleSkillTipsPanel, false, _skillId);
    }
    #endregion

}
