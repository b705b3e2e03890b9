/*
 * Shows one pet skill slot as locked, empty or holding an equipped skill. Either of its two
 * buttons raises SelectEvent with the slot's box id. PetPanel fills it through SetSkillBox and
 * listens to SelectEvent while open.
 */
using UnityEngine;
using DG.Tweening;

public class SkillBoxItem : MonoBehaviour
{
    public event Callback<int> SelectEvent;
    public GameObject addSkill;
    public GameObject noSkill;
    public GameObject SkillIcon;
    public UILabel skillName;
    public UILabel skillDesLabel;
    public UIButton addSkillBtn;
    public UIButton skillIconBtn;
    public UISprite skillIcon;

    /// <summary>
    /// Box id from the last SetSkillBox call, 0 before any call.
    /// </summary>
    private int boxId = 0;


    void Awake()
    {
        if (addSkill == null ||
            noSkill == null ||
            SkillIcon == null ||
            skillName == null ||
            skillDesLabel == null ||
            addSkillBtn == null ||
            skillIconBtn == null ||
            skillIcon == null
            )
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("SkillBoxItem bind error");
            }
        }
        EventDelegate.Add(addSkillBtn.onClick, OnAddSkillBtnClick);
        EventDelegate.Add(skillIconBtn.onClick, OnSkillIconBtnClick);
      
    }
    /// <summary>
    /// IsActive 0 shows the level needed to unlock. IsActive 1 shows the equipped skill's name,
    /// description and icon when IsEquipment is 1, and the add-skill view otherwise. Other IsActive
    /// values only store the box id.
    /// </summary>
    public void SetSkillBox(SkilBoxInfo info)
    {
        boxId = info.BoxId;
        if (info.IsActive == 0)
        {
            noSkill.SetActive(true);
            addSkill.SetActive(false);
            SkillIcon.SetActive(false);
            skillName.gameObject.SetActive(false);
            skillDesLabel.text = string.Format(LanUtil.GetLanStr(101429), info.NeedLevel);
        }
        else if (info.IsActive == 1)
        {
            noSkill.SetActive(false);
            
            if (info.IsEquipment == 1)
            {
                addSkill.SetActive(false);
                SkillIcon.SetActive(true);
                noSkill.SetActive(false);
                skillName.gameObject.SetActive(true);
                SoulAbilityConfig skillConfig = Singleton<ConfigManager>.Instance.SoulAbility.GetConfigById(info.SkillId);
                skillName.text = LanUtil.GetLanStr(skillConfig.Name);
                skillDesLabel.text = SoulAbilityMgr.GetPetSoulAbilityDesc(info.SkillId, info.SkillLevel);
                ResourceConfig resourceConfig;
                var resourceVal = ResourceConfig.GetResource(ResourceConfig.ResourceType.PassiveSkill, (int)info.SkillId, out resourceConfig);
                // The icon is kept unchanged when no resource config is found.
                if (resourceConfig != null)
                {
                    skillIcon.atlas = resourceConfig.IconAtlas;
                    skillIcon.spriteName = resourceVal.iconSprite;
                }
            }
            else
            {
                addSkill.SetActive(true);
                SkillIcon.SetActive(false);
                noSkill.SetActive(false);
                skillName.gameObject.SetActive(false);
                skillDesLabel.text = LanUtil.GetLanStr(101445);
            }  
        }

    }

    /// <summary>
    /// The add button and the icon button raise the same event, so both open the skill list for
    /// this box.
    /// </summary>
    private void OnAddSkillBtnClick()
    {
        
        if (SelectEvent!=null)
        {
            SelectEvent(boxId);
        }      
    }
    private void OnSkillIconBtnClick()
    {
        if (SelectEvent != null)
        {
            SelectEvent(boxId);
        }
    }

  

}
