//*************************************************************************
//	创建日期:	2016-04-20
//	文件名称:	AchievementItem.cs
//	说明:		成就系统列表 item
//*************************************************************************

using UnityEngine;
using Configuration;

/// <summary>
/// 成就系统
/// </summary>

public class AchievementItem : MonoBehaviour
{

    /// <summary>
    /// 成就id
    /// </summary>
    public int AchievementId
    {
        // Stays 0 until UpdateAchievement finds a config for an id. OnGetReward claims or
        // navigates using this same id.
        get { return _achievementId; }
    }

    #region UI引用

    /// <summary>
    /// Status widgets. notReachBackSpr with either goBtn or waitFinishSpr shows for an unfinished
    /// achievement, reachedBackSpr and receiveBtn for a finished one, and receivedSpr for a
    /// rewarded one.
    /// </summary>
    public UISprite notReachBackSpr;
    public UISprite waitFinishSpr;
    public UIButton goBtn;
    public UISprite reachedBackSpr;
    public UIButton receiveBtn;
    public UISprite receivedSpr;
    public UISprite cupSpr; //奖杯图标
    public UILabel achievementName; //成就名称
    public UILabel achievementDesc; //成就描述
    public UILabel progressLabel; //进度文字
    public UISprite progressSpr; //进度条
    public ItemIconInfo rewardItemIcon;
    public UILabel rewardCount;
    public UILabel rewardLabel; //道具奖励

    

    #endregion

    /// <summary>
    /// Assigned only after the config lookup succeeds. An unknown id therefore leaves the previous
    /// id and the previous display in place.
    /// </summary>
    private int _achievementId;

    void Awake()
    {
        // Checks every Inspector reference. A missing one only produces a debug warning, and the
        // return skips nothing because Awake has no further steps.
        if (notReachBackSpr == null || waitFinishSpr == null||goBtn == null || reachedBackSpr == null || receiveBtn == null || receivedSpr == null || cupSpr == null || achievementName == null || achievementDesc == null || progressLabel == null || progressSpr == null || rewardItemIcon == null || rewardLabel == null
        || rewardCount == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("AchievementItem bind error");
            }
            return;
        }

        
    }

    /// <summary>
    /// Fills the row from the static achievement config plus the live status and value from
    /// AchievementMgr. Call it again whenever progress or status changes, because nothing here
    /// refreshes on its own.
    /// </summary>
    public void UpdateAchievement(int id)
    {
        var config = Singleton<ConfigManager>.Instance.AchievementConfig.GetConfigById(id);
        // Unknown id: returns before any widget or the stored id is touched.
        if (config == null)
        {
           
            return;
        }
        _achievementId = id;
        // The cup icon depends on the achievement's difficulty. If no icon resource resolves, the
        // sprite keeps whatever it showed before.
        var iconId = Singleton<ConfigManager>.Instance.IconConfig.GetIconId(IconSystemId.Achievement, config.Difficulty);
        ResourceConfig iconAsset;
        var resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Icon, iconId, out iconAsset);
        if (resource != null)
        {
            cupSpr.atlas = iconAsset.IconAtlas;
            cupSpr.spriteName = resource.iconSprite;
        }

        achievementDesc.text = LanUtil.GetLanStr(config.Desc);
        achievementName.text = LanUtil.GetLanStr(config.Name);

        var achievementInfo = Singleton<GameManager>.Instance.AchievementMgr.GetAchievementInfo(id);

        var status = (CondtionRewardMissionStatus) achievementInfo.Status;

      

        notReachBackSpr.gameObject.SetActive(status == CondtionRewardMissionStatus.NotFinish);
        // A systemType of 0 means there is no target system to open. In that case the row shows
        // the waiting sprite instead of the go button, and OnGetReward applies the same test.
        goBtn.gameObject.SetActive(status == CondtionRewardMissionStatus.NotFinish&&config.TargetSystem.systemType!=0);
        waitFinishSpr.gameObject.SetActive(status == CondtionRewardMissionStatus.NotFinish && config.TargetSystem.systemType == 0);
        reachedBackSpr.gameObject.SetActive(status == CondtionRewardMissionStatus.Finished);
        receiveBtn.gameObject.SetActive(status == CondtionRewardMissionStatus.Finished);
        receivedSpr.gameObject.SetActive(status == CondtionRewardMissionStatus.Rewarded);

        var progressVal = achievementInfo.Value;
        // Equal and None conditions are treated as one-off events, so progress becomes 1 once
        // finished or rewarded and 0 otherwise, whatever value is stored. For example, target 1
        // with status Finished gives 1/1 and a full bar.
        if (config.Condition.compareType == CompareType.Equal || config.Condition.compareType == CompareType.None) //对于相等类型或者没有规则的相当于事件类
        {
            progressVal = status == CondtionRewardMissionStatus.Finished || status == CondtionRewardMissionStatus.Rewarded ? 1:0;
        }
        var targetCount = config.Condition.GetTargetCount();
        // Float division, so value 3 with target 10 gives fillAmount 0.3. A target count of 0
        // produces infinity or NaN rather than an exception.
        var progress = ((float) progressVal)/targetCount;
        progressSpr.fillAmount = progress;
        // Localized format string 3501 receives the progress value as {0} and the target count as
        // {1}.
        progressLabel.text = string.Format(LanUtil.GetLanStr(3501), progressVal, targetCount);


        //奖励
        var rewardItem = config.RewardItem;
        var itemConfig = Singleton<ConfigManager>.Instance.Item.GetConfigById(rewardItem.itemId);
        // With no item config, the reward icon and labels keep their previous contents.
        if (itemConfig == null)
        {
            return;
        }

        rewardItemIcon.SetItem(itemConfig.ItemID);
        rewardLabel.text = LanUtil.GetLanStr(itemConfig.ItemName);
        rewardCount.text = string.Format(LanUtil.GetLanStr(3506), rewardItem.itemCount);



    }

    /// <summary>
    /// 获取特殊资源的提示
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private int GetSpecLanID(AchievementSpecReward id)
    {
        // Maps a special reward kind to its language-string id. Any kind not listed yields -1.
        var result = -1;
        switch (id)
        {
            case AchievementSpecReward.Exp:
                result = 3502;
                break;
            case AchievementSpecReward.Gold:
                result = 3503;
                break;
            case AchievementSpecReward.Linzi:
                result = 3504;
                break;
            case AchievementSpecReward.Soul:
                result = 3505;
                break;
            default:
                result = -1;
                break;
        }

        return result;
    }

    /// <summary>
    /// Click handler for the row. It claims, navigates or shows a tip, depending on
    /// AchievementMgr.CanReward; any other check result does nothing.
    /// </summary>
    public void OnGetReward()
    {
        var achievementMgr = GameManager.Instance.AchievementMgr;
        var condtionCheck = achievementMgr.CanReward(_achievementId);
        if (condtionCheck == AchievementRewardCheck.Success)
        {
            // Only sends the claim request. The row's widgets are not changed here, so
            // UpdateAchievement has to run again to show the new status.
            achievementMgr.ReqAchievementRewardMsg(_achievementId);
        }
        else if (condtionCheck == AchievementRewardCheck.NotFinish)
        {

            var achievementConfig = Singleton<ConfigManager>.Instance.AchievementConfig.GetConfigById(_achievementId);
            // A null config or a systemType of 0 falls through to tip 3507 instead of navigating.
            if (achievementConfig != null && achievementConfig.TargetSystem.systemType != 0)
            {

                var ui = SceneSingleton<MainSceneUIManager>.Instance;
                // If no MainSceneUIManager instance exists, the click has no effect.
                if (ui != null)
                {
                    ui.OpenTargetSystem(achievementConfig.TargetSystem);
                }
            }
            else
            {
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(3507));
            }



        }else if (condtionCheck == AchievementRewardCheck.Rewarded)
        {
            // Already rewarded: shows tip 3508 and sends nothing.
            Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(3508));
        }
       
    }
}
