/*
 * Displays a character-view reward entry: title sprite, character portrait, the skill names for
 * that character's stage, recharge progress, rewards and a claim button. Init reads the character
 * id and stage from Ext3 and Ext4, and UpdateInfo then refreshes everything from the entry's
 * reward state and the character stage config. Skill buttons open a preview for their slot, and
 * the claim button checks for a full item before it sends the exchange request.
 */
using UnityEngine;

public class CampCharViewRewardVoItem : CampBaseItem{

    public UISprite titleSpr;
    public CampRewardItem reward;
    public UIButton btnGetReward;
    public UILabel labelRewardState;
    public UILabel labelRechargePro;
    public CampLinkGroup linkGroup;
    public PortraitController charImg;
    public UIButton[] btnSkillIcons;
    public UILabel[] labSkillNames;

    private int _charId;
    private int _stage;

    void Awake()
    {
        if (titleSpr == null || reward == null || btnGetReward == null || labelRewardState == null||
            labelRechargePro == null || linkGroup == null||
            charImg == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampCharViewRewardVoItem component not bind!");
            }
        }

        // All skill buttons share PreviewSkill, which finds its slot by comparing UIButton.current
        // against this array.
        int count = btnSkillIcons.Length;
        for (int i = 0; i < count; ++i)
        {
            EventDelegate.Add(btnSkillIcons[i].onClick, PreviewSkill);
        }

        EventDelegate.Add(btnGetReward.onClick, OnGetReward);
    }

    public override void Init(CampVoExtend campVo)
    {
        _id = campVo.Id;
        _mainGroup = campVo.MainGroup;
        _group = campVo.SubGroup;
        // Ext3 and Ext4 must hold integer text; int.Parse throws otherwise and leaves Init
        // unfinished.
        _charId = int.Parse(campVo.Ext3);
        _stage = int.Parse(campVo.Ext4);

        titleSpr.spriteName = campVo.Describe;
        titleSpr.MakePixelPerfect();

        UpdateInfo(campVo);
    }

    public override void UpdateInfo(CampVoExtend campVo)
    {
        CampRewardState state = campVo.RewardState;
        // Only the Reached state lets the player claim, while Rewarded switches the state label to
        // its other text.
        btnGetReward.isEnabled = (state == CampRewardState.Reached);

        labelRewardState.text = state == CampRewardState.Rewarded ? LanUtil.GetLanStr(6811) : LanUtil.GetLanStr(101100) ;
        // Link buttons appear only in the enum's default state and are hidden for every other
        // state.
        if (state == default(CampRewardState))
        {
            linkGroup.gameObject.SetActive(true);
            linkGroup.Init(campVo.TargetSystem);
        }
        else
        {
            linkGroup.gameObject.SetActive(false);
        }

        var configMgr = ConfigManager.Instance;
        int configId = CharacterRankupConfig.GetConfigId(_charId, _stage);
        var conf = configMgr.CharacterStage.GetConfigById(configId);

        int skillCount = labSkillNames.Length;
        // Each name label takes the skill in the same slot, and labels past the stage's skill list
        // get text id 2405. For example, with 3 labels and 2 skills, the third label shows that
        // fixed text.
        for(int i=0;i<skillCount;++i)
        {
            int nameId = 0;
            if (i < conf.SkillList.Length)
            {
                int skillId = conf.SkillList[i];
                var skillConf = configMgr.Skill.GetConfigById(skillId);
                nameId = skillConf.Name;
            }
            else
            {
                nameId = 2405;
            }
            labSkillNames[i].text = LanUtil.GetLanStr(nameId);
        }

        charImg.SetPortraitByCharacterId(_charId, _stage);

        // Numerator is divided by 100 with integer division before formatting, so 250 shows as 2.
        labelRechargePro.text = string.Format(LanUtil.GetLanStr(129511), campVo.Numerator / 100);

        reward.Init(campVo.GetRewardItemList(),false);
    }

    void OnGetReward()
    {
        var mgr = GameManager.Instance.CampSpecialMgr;
        var camp = mgr.GetCampVo(_id, _mainGroup, _group);
        // When GetFullItemAfterReward returns an item, a tip names it and the exchange request is
        // skipped.
        var fullItem = CampSpecialMgr.GetFullItemAfterReward(camp.GetRewardItemList());
        if (fullItem != null)
        {
            var itemConf = ConfigManager.Instance.Item.GetConfigById(fullItem.ItemId);
            string content = string.Format(LanUtil.GetLanStr(129381), LanUtil.GetLanStr(itemConf.ItemName));
            AlertMgr.Instance.OpenSimpleTips(content, null);
            return;
        }
        mgr.ReqExchange(_id);
    }

    void PreviewSkill()
    {
        // The index of the clicked button selects the skill slot; the stage config is fetched
        // again here because only the character id and stage are stored.
        var btn = UIButton.current;
        int count = btnSkillIcons.Length;
        for (int i = 0; i < count; ++i)
        {
            // An index past the stage's skill list has no skill to preview; UpdateInfo shows a
            // placeholder there.
            if (btn == btnSkillIcons[i])
            {
                var configMgr = ConfigManager.Instance;
                int configId = CharacterRankupConfig.GetConfigId(_charId, _stage);
                var conf = configMgr.CharacterStage.GetConfigById(configId);
                if (i >= conf.SkillList.Length)
                {
                    break;
                }
                var skillConf = configMgr.Skill.GetConfigById(conf.SkillList[i]);

                // The preview carries only the skill id of the clicked slot.
                CharacterPreviewInfo previewInfo = new CharacterPreviewInfo {
                    charId = _charId,
                    stage = _stage,
                    skillId = new int[]{skillConf.SkillId},
                };
                UIManager.Instance.OpenPanel(PanelType.SkillPreviewPanel, false, previewInfo);
                break;
            }
        }
    }
}
