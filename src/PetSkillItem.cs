/*
 * Displays one row of the pet skill list: name, icon and current-level description. Depending on
 * the row's state, it also shows the activation level, the next-level description or the haveEqu
 * marker. UpdateRankInfo caches the state, id and level from a PetLocalSkillInfo. The click button
 * passes those three values to SelectEvent for the list panel to handle.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PetSkillItem : MonoBehaviour
{
    public UILabel skillName;
    public UISprite skillIcnSpr;
    public UILabel nowLabel;
    public GameObject nextLabelBox;
    public UILabel nextLabel;
    public UILabel petUpLabel;
    public GameObject haveEqu;
    public UILabel activeLabel;
    public UIButton clickButton;
    public UILabel buttonLabel;

    /// <summary>
    /// Cached by UpdateRankInfo for the click. These stay 0 until the first call.
    /// </summary>
    private int state = 0;
    private int skillId = 0;
    private int skillLevel = 0;

    /// <summary>
    /// Arguments are state, skill id and skill level, in that order.
    /// </summary>
    public event Callback<int,int,int> SelectEvent;

 
    void Awake()
    {
        if (skillName == null ||
            skillIcnSpr == null ||
            nowLabel == null ||
            nextLabelBox == null ||
            nextLabel == null ||
            petUpLabel == null ||
             haveEqu == null ||
             activeLabel==null||
            clickButton == null ||
            buttonLabel==null

            )
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("PetSkillItem bind error");
            }
        }
        EventDelegate.Add(clickButton.onClick, OnUseBtnClick);
    }


    void Start()
    {


    }
    /// <summary>
    /// A null info returns at once and keeps the row's previous content and cached values.
    /// </summary>
    public void UpdateRankInfo(PetLocalSkillInfo skillInfo)
    {
        if (skillInfo == null)
        {
            return;
        }
        state = skillInfo.State;
        skillId = skillInfo.SkillID;
        skillLevel = skillInfo.SkillLevel;
        PetMgr petMgr = Singleton<GameManager>.Instance.PetMgr;
        SoulAbilityConfig skillConfig = Singleton<ConfigManager>.Instance.SoulAbility.GetConfigById(skillInfo.SkillID);
        skillName.text = LanUtil.GetLanStr(skillConfig.Name);

        ResourceConfig resourceConfig;
        // The icon is replaced only when a resource config is found. Otherwise the row keeps its
        // previous sprite.
        var resourceVal = ResourceConfig.GetResource(ResourceConfig.ResourceType.PassiveSkill, (int)skillInfo.SkillID, out resourceConfig);
        if (resourceConfig != null)
        {
            skillIcnSpr.atlas = resourceConfig.IconAtlas;
            skillIcnSpr.spriteName = resourceVal.iconSprite;
        }
        nowLabel.text = SoulAbilityMgr.GetPetSoulAbilityDesc(skillInfo.SkillID, skillInfo.SkillLevel);
        // State 0 hides the button and shows the activation level. States 1 and 2 show the button,
        // and only state 2 shows haveEqu. Any other state leaves the widgets as they were.
        if (skillInfo.State==0)
        {
            nextLabelBox.SetActive(false);
            clickButton.gameObject.SetActive(false);
            activeLabel.gameObject.SetActive(true);
            activeLabel.text = string.Format(LanUtil.GetLanStr(101437), skillInfo.ActivateLevel);
            petUpLabel.gameObject.SetActive(false);
            haveEqu.SetActive(false);
        }
        else if (skillInfo.State==1)
        {
            // At max skill level, the next box is hidden and a fixed text replaces the upgrade
            // requirement. Otherwise the next description is built for SkillLevel + 1.
            if (petMgr.IsMaxSkillLevel(skillInfo.SkillLevel))
            {
                nextLabelBox.SetActive(false);
                petUpLabel.gameObject.SetActive(true);
                petUpLabel.text = LanUtil.GetLanStr(101436);
            }
            else
            {
                nextLabelBox.SetActive(true);
                petUpLabel.gameObject.SetActive(true);
                nextLabel.text = SoulAbilityMgr.GetPetSoulAbilityDesc(skillInfo.SkillID, skillInfo.SkillLevel + 1);
                petUpLabel.text = string.Format(LanUtil.GetLanStr(101435), skillInfo.UpdateLevelNext);

            }
            clickButton.gameObject.SetActive(true);
            haveEqu.SetActive(false);
            activeLabel.gameObject.SetActive(false);
            buttonLabel.text = LanUtil.GetLanStr(101433);
        }else if (skillInfo.State==2)
        {
            // Same max-level split as state 1. petUpLabel is activated after the branch instead of
            // inside it.
            if (petMgr.IsMaxSkillLevel(skillInfo.SkillLevel))
            {
                nextLabelBox.SetActive(false);
                petUpLabel.text= LanUtil.GetLanStr(101436);
            }
            else
            {
                nextLabelBox.SetActive(true);
                nextLabel.text = SoulAbilityMgr.GetPetSoulAbilityDesc(skillInfo.SkillID, skillInfo.SkillLevel + 1);
                petUpLabel.text = string.Format(LanUtil.GetLanStr(101435),skillInfo.UpdateLevelNext);
            }
            clickButton.gameObject.SetActive(true);
            haveEqu.SetActive(true);
            petUpLabel.gameObject.SetActive(true);
            activeLabel.gameObject.SetActive(false);
            buttonLabel.text = LanUtil.GetLanStr(101434);
        }
    }
    private void OnUseBtnClick()
    {
        // Without a subscriber a click does nothing.
        if (SelectEvent!=null)
        {
            SelectEvent(state, skillId, skillLevel);
        }
       
    }
 

}
