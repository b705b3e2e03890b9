/*
 * Drives the gang activity prepare panel: boss progress, remaining challenges, rewards, the close
 * countdown, the cooldown and the enter button. Awake hooks the OpenClosePanel open event and
 * seven GangActivityMgr events, and OnDestroy removes them. Apart from the start-result and
 * ranking-click handlers, every handler returns early while the panel is not opened, and the
 * per-activity handlers also ignore ids other than CurActivityId. Opening the panel runs a full
 * refresh plus one close-time tick and one cooldown tick, so the labels are correct before the
 * next timer event.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class GangActivityPreparePanel : MonoBehaviour
{
    //顶部进度条
    public UISprite progressBarSprite;
    public UILabel progressLabel;
    public UILabel progressPercentLabel;

    //战斗，活动名信息
    public UILabel instanceNameLabel;
    
    //右下角按钮，活动按钮
    public UILabel enterActivityLabel;
    public UILabel activityCDLabel;
    
    //活动奖励信息
    public UIGrid grid;
    public ItemIconInfo templateItemInfo;
    public UILabel extraKillBossRewardLabel;
    
    //活动剩余挑战次数
    public UILabel remainChallengeTimesLabel;
    
    //活动关闭CD
    public UILabel closeCDLabel;

    //伤害排行按钮
    public UIButton damageRankingBtn;

    //加入战斗按钮
    public UIButton enterActivityBtn;

    public OpenClosePanel damageRangkingPanel;
    /// <summary>
    /// Pool of reward icons reused across refreshes; the template itself is its first entry.
    /// </summary>
    List<ItemIconInfo> itemIconList = new List<ItemIconInfo>();

    private OpenClosePanel _selfOpenClosePanel = null;

    void Awake()
    {
        if (progressBarSprite == null
            || progressLabel == null
            || grid == null
            || templateItemInfo == null
            || extraKillBossRewardLabel == null
            || remainChallengeTimesLabel == null
            || closeCDLabel == null
            || damageRankingBtn == null
            || damageRangkingPanel == null
            || instanceNameLabel == null
            || enterActivityLabel == null
            || activityCDLabel == null
            || enterActivityBtn == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("GangInsBattle bind error！");
            }
            // If any binding is missing, nothing is subscribed and _selfOpenClosePanel stays null.
            return;
        }
        _selfOpenClosePanel = GetComponent<OpenClosePanel>();
        _selfOpenClosePanel.OnOpenStartEvent += OnOpenPanelStart;

        // The template joins the pool as slot 0 and starts hidden, so UpdateReward shows it only
        // when there is at least one reward.
        itemIconList.Add(templateItemInfo);
        templateItemInfo.gameObject.SetActive(false);
        GameManager gameMgr = GameManager.Instance;

        GangActivityMgr activityMgr = gameMgr.GangActivityMgr;
        activityMgr.OnSingleGangActivityUpdateEvent += OnSingleActivityUpdate;
        activityMgr.OnAllGangActivitiesUpdateEvent += UpdateGangActivityBaseInfo;
        activityMgr.OnGangActivityCloseTimeTickEvent += OnGangActivityCloseTimeTick;
        activityMgr.OnGangActivitySelfInfoChangeEvent += OnGangActivitySelfInfoChanged;
        activityMgr.OnGangActivityFinishedEvent += OnGangActivityFinished;
        activityMgr.OnGangActivityCDTickEvent += OnGangActivityCDTick;
        activityMgr.OnStartActivityResultEvent += OnStartActivityResult;
        EventDelegate.Add(damageRankingBtn.onClick, OnDamageRankingClick);
    }

    void OnDestroy()
    {
        if (_selfOpenClosePanel != null)
        {
            _selfOpenClosePanel.OnOpenStartEvent -= OnOpenPanelStart;
        }
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            GangActivityMgr activityMgr = gameMgr.GangActivityMgr;
            activityMgr.OnSingleGangActivityUpdateEvent -= OnSingleActivityUpdate;
            activityMgr.OnAllGangActivitiesUpdateEvent -= UpdateGangActivityBaseInfo;
            activityMgr.OnGangActivityCloseTimeTickEvent -= OnGangActivityCloseTimeTick;
            activityMgr.OnGangActivitySelfInfoChangeEvent -= OnGangActivitySelfInfoChanged;
            activityMgr.OnGangActivityFinishedEvent -= OnGangActivityFinished;
            activityMgr.OnGangActivityCDTickEvent -= OnGangActivityCDTick;
            activityMgr.OnStartActivityResultEvent -= OnStartActivityResult;
        }
    }

    void OnOpenPanelStart(object param)
    {
        UpdateGangActivityBaseInfo();
        int activityId = GameManager.Instance.GangActivityMgr.CurActivityId;
        // One tick of each kind runs right away, so the countdown and cooldown labels are filled
        // without waiting for the next timer event.
        OnGangActivityCloseTimeTick(activityId);
        OnGangActivityCDTick(activityId);
    }
    //打开伤害排名面板
    void OnDamageRankingClick()
    {
        damageRangkingPanel.OpenPanel();
    }

    void OnStartActivityResult(StartGangActivityResult result)
    {
        // Results that are not listed show no tip.
        switch (result)
        {
            case StartGangActivityResult.Success:
                AlertMgr alertMgr = AlertMgr.Instance;
                alertMgr.OpenSimpleTips(LanUtil.GetLanStr(4602));
                break;
            case StartGangActivityResult.ActivityAlreadyFinished:
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(4619));
                break;
            case StartGangActivityResult.OtherInBattle:
                // The name of the player already in battle is inserted into the tip.
                string activityPlayerName = GameManager.Instance.GangActivityMgr.CurActivityPlayerName;
                Singleton<AlertMgr>.Instance.OpenSimpleTips(string.Format(LanUtil.GetLanStr(4620), activityPlayerName));
                break;
            case StartGangActivityResult.NotEnoughChanllengeChance:
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(4621));
                break;
            case StartGangActivityResult.ActivityInCD:
                GangSetting gangSetting = ConfigManager.Instance.GangSetting;
                // The configured ActivityCd is divided by 60 before it is shown.
                Singleton<AlertMgr>.Instance.OpenSimpleTips(string.Format(LanUtil.GetLanStr(4810), gangSetting.ActivityCd/60));
                break;
            case StartGangActivityResult.InJoinGangProtectionTime:
                Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(4654));
                break;
            default:
                break;
        }
    }

    void UpdateGangActivityBaseInfo()
    {
        // Updates that arrive while the panel is closed are dropped; OnOpenPanelStart redraws
        // everything when it opens.
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        ActivityInfo curActivityInfo = GameManager.Instance.GangActivityMgr.CurActivityInfo;
        if (curActivityInfo == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("CurActivityInfo is null!");
            }
            return;
        }

        GangInstanceConfig config = Singleton<ConfigManager>.Instance.GangInstancesConfig.GetConfigById(curActivityInfo.Id);
        instanceNameLabel.text = LanUtil.GetLanStr(config.Name);

        // SelfInfo.Times is the used count; SetRemainChallengeTimesLabel turns it into a remaining
        // count.
        int usedTimes = curActivityInfo.SelfInfo.Times;
        SetRemainChallengeTimesLabel(usedTimes);

        GangInstanceInfo instanceInfo = curActivityInfo.Info;
        //里面最多只有一个boss，设置进度条
        int bossId = GangActivityMgr.GetActivityBoss(instanceInfo.InstanceId);
        MonsterConfig bossConfig = ConfigManager.Instance.MonsterConfig.GetConfigById(bossId);
        // Progress is the share of the boss's configured hp already removed: current hp 3000 of
        // 10000 gives hpPerent 0.3 and a fill of 0.7.
        float hpPerent = (float)instanceInfo.Hp / (float)bossConfig.Hp;
        float fillPercent = 1 - hpPerent;
        progressBarSprite.fillAmount = fillPercent;
        // A fill of 0 or less uses a separate format with 0 in place of the percent format.
        progressPercentLabel.text = fillPercent > 0 ? string.Format(LanUtil.GetLanStr(4717), fillPercent) : string.Format(LanUtil.GetLanStr(4004), 0);
        progressLabel.text = string.Format(LanUtil.GetLanStr(4686), 1, 1);

        //设置奖励显示
        UpdateReward(config);
    }

    void OnSingleActivityUpdate(int activityId)
    {
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        int curActivityId = GameManager.Instance.GangActivityMgr.CurActivityId;
        // Only updates for the current activity trigger a redraw.
        if (activityId == curActivityId)
        {
            UpdateGangActivityBaseInfo();
        }
    }

    void UpdateReward(GangInstanceConfig config)
    {
        extraKillBossRewardLabel.text = string.Format(LanUtil.GetLanStr(4853), config.KillReward);
        // Pooled icons fill the first slots, extra rewards instantiate new icons under the grid,
        // leftover icons are hidden, and the grid is then repositioned. E.g. 2 pooled icons and 4
        // rewards create two new icons; a later config with 1 reward hides the other 3.
        int rewardsLength = config.RewardItem.Length;
        int iconCreatedLength = itemIconList.Count;
        for (int i = 0; i < rewardsLength; i++)
        {
            int itemId = config.RewardItem[i];
            ItemIconInfo iconInfo = null;
            if (i < iconCreatedLength)
            {
                iconInfo = itemIconList[i];
            }
            else
            {
                iconInfo = Instantiate(templateItemInfo);
                Transform iconTransform = iconInfo.transform;
                iconTransform.parent = grid.transform;
                // Local scale is copied from the template after reparenting, because Unity keeps
                // the world transform when the parent changes and the local scale can shift.
                iconTransform.localScale = templateItemInfo.transform.localScale;
                itemIconList.Add(iconInfo);
            }
            iconInfo.gameObject.SetActive(true);
            iconInfo.SetItem(itemId);
        }

        for (int i = rewardsLength; i < iconCreatedLength; i++)
        {
            itemIconList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }
    void OnGangActivityCloseTimeTick(int activityId)
    {
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        GangActivityMgr gangActivityMgr = GameManager.Instance.GangActivityMgr;
        int currentActivityId = gangActivityMgr.CurActivityId;
        if (activityId != currentActivityId)
        {
            return;
        }
        // The remaining close time is rounded to an int and formatted to minute precision.
        int second = Mathf.RoundToInt(gangActivityMgr.GetActivityInfoById(currentActivityId).ActivityCloseLeftTime);
        closeCDLabel.text = string.Format(LanUtil.GetLanStr(4685), StringBuilderExtension.TimeToString7(second, TimePrecision.Minute));
    }

    void OnGangActivityCDTick(int activityId)
    {
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        GangActivityMgr gangActivityMgr = GameManager.Instance.GangActivityMgr;
        if (activityId != gangActivityMgr.CurActivityId)
        {
            return;
        }
        ActivityInfo curActivityInfo = gangActivityMgr.CurActivityInfo;
        if (curActivityInfo == null)
        {
            return;
        }
        // Cooldown text shows only while a cooldown runs and challenges remain. The button is
        // enabled only when there is no cooldown and challenges remain, and the enter label shows
        // whenever the cooldown text is hidden. E.g. cooldown 30 with 2 challenges left shows the
        // countdown, disables the button and hides the enter label; cooldown 0 with none left
        // disables the button and shows the enter label.
        bool showActivityCD = curActivityInfo.ActivityCD > 0;
        bool hasChallengeTimes = gangActivityMgr.HasChanllengeTimes(curActivityInfo.Id);
        bool showCDContent = showActivityCD && hasChallengeTimes ;

        if (showCDContent)
        {
            activityCDLabel.text = StringBuilderExtension.TimeToString2(Mathf.RoundToInt(curActivityInfo.ActivityCD));
        }
        activityCDLabel.gameObject.SetActive(showCDContent);

        bool btnEnable = !showActivityCD && hasChallengeTimes;
        enterActivityBtn.isEnabled = btnEnable;

        enterActivityLabel.gameObject.SetActive(!showCDContent);
    }

    void OnGangActivityFinished(int activityId)
    {
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        int curActivityId = GameManager.Instance.GangActivityMgr.CurActivityId;
        if (activityId != curActivityId)
        {
            return;
        }
        GangInstanceConfig config = Singleton<ConfigManager>.Instance.GangInstancesConfig.GetConfigById(curActivityId);
        // When the current activity finishes, a confirm panel names it and closes the single
        // battle panel on confirm.
        Singleton<AlertMgr>.Instance.OpenYesPanel(string.Format(LanUtil.GetLanStr(4714), LanUtil.GetLanStr(config.Name)), ClosePanel);
    }

    void OnGangActivitySelfInfoChanged(GangInstanceSelfInfo info)
    {
        if (!_selfOpenClosePanel.IsOpened)
        {
            return;
        }
        if (info.InstanceId == GameManager.Instance.GangActivityMgr.CurActivityId)
        {
            SetRemainChallengeTimesLabel(info.Times);
        }
    }

    void SetRemainChallengeTimesLabel(int usedTimes)
    {
        int instanceId = GameManager.Instance.GangActivityMgr.CurActivityId;
        GangInstanceConfig config = Singleton<ConfigManager>.Instance.GangInstancesConfig.GetConfigById(instanceId);
        // Remaining is DayTimes minus usedTimes, e.g. 5 daily with 2 used shows 3 of 5.
        remainChallengeTimesLabel.text = string.Format(LanUtil.GetLanStr(4684), config.DayTimes - usedTimes, config.DayTimes);
    }

    void ClosePanel(bool isTrue)
    {
        // The answer flag is ignored; UIManager closes the panel registered as
        // PanelType.SingleBattlePanel.
        UIManager.Instance.ClosePanel(PanelType.SingleBattlePanel);
    }
}
