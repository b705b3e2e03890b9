/*
 * Shows the recharge and consume rankings: a side box with one or two type buttons, today and
 * overall view buttons, reward rows, player names, the viewer's own rank and a daily countdown. On
 * open it checks that ranking is open, builds the side box (which also looks up the date and
 * countdown labels), fills the values and sends OpenPanelCommand to RechargeRankMgr. Button clicks
 * change _rankType or _showType, then call InitValue and OnRechargeRankList to redraw. Manager
 * events drive the countdown on each tick, the name list, side box changes on sync, and closing
 * when the ranking ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class RechargeRankPanel : MonoBehaviour
{
    #region 物理引用
    public UIButton todayRankBtn;
    public UIButton allRankBtn;
    public UIButton RankContentBtn;
    public UILabel myRank;
    public OpenClosePanel rankListOpenClose;
    public GameObject rechargeHighLight;
    public GameObject consumeHighLight;
    public GameObject todayHighLight;
    public GameObject allHighLight;
    public List<RechargeRankRewardItem> rewardList;

    #endregion
    #region 物理引用
    public GameObject leftBox1;
    public GameObject leftBox2;
    private UILabel startDate;
    private UILabel endDate;
    private UILabel countDownTime;
    #endregion   
    #region private params

    /// <summary>
    /// Child paths searched under whichever left box is active; the TimeBox paths are used with
    /// either box.
    /// </summary>
    private const string Box1 = "LeftButtonBox/RankBox";
    private const string Box2 = "LeftButtonBox/RankBox1";
    private const string LabelText = "Label";
    private const string EndTimePath = "TimeBox/EndTime";
    private const string StartTimePath = "TimeBox/StartTime";
    private const string CountDownPath = "TimeBox/Countdown";
    /// <summary>
    /// Positions for the overall button: pos1 when the today button is hidden, pos2 when both
    /// buttons show.
    /// </summary>
    public Transform pos1;
    public Transform pos2;

    /// <summary>
    /// Current ranking and view; the RankType and ShowType properties expose them to
    /// RechargeRankListItem.
    /// </summary>
    private RechargeRankMgr.RankType _rankType;
    private RechargeRankMgr.ShowType _showType;
    private OpenClosePanel _openClosePanel;
    #endregion

    #region left box init 
    /// <summary>
    /// Set once the side box is built, so later opens skip SetLeftBox; only RemoveOldLeftBoxSetting
    /// clears it. oldModeNum and oldRankType hold what was built, so the matching handlers can be
    /// removed.
    /// </summary>
    private bool leftBoxInit ;
    private int oldModeNum;
    private RechargeRankMgr.RankType oldRankType;
    #endregion

    public RechargeRankMgr.RankType RankType
    {
        get
        {
            return _rankType;
        }
    }

    public RechargeRankMgr.ShowType ShowType
    {
        get
        {
            return _showType;
        }
    }
    void Awake()
    {
        if (rechargeHighLight == null || consumeHighLight == null || rewardList.Count == 0 
            || todayHighLight == null || allHighLight == null || todayRankBtn == null 
            || allRankBtn == null || myRank == null || RankContentBtn == null || leftBox1 == null || leftBox2 == null
            ||rankListOpenClose == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("RechargeRankPanel component not bind!");
            }
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;
        EventDelegate.Add(todayRankBtn.onClick,OnClickTodayBtn);
        EventDelegate.Add(allRankBtn.onClick,OnClickAllBtn);
        EventDelegate.Add(RankContentBtn.onClick, OnClickRankContentBtn);

        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        rechargeMgr.OnTickEvent += OnTick;
        rechargeMgr.OnRechargeRankListEvent += OnRechargeRankList;
        rechargeMgr.OnResSyncInfoEvent += OnResSyncInfo;
        rechargeMgr.OnRankCloseEvent += OnRankClose;
        leftBoxInit = false;
    }

    void OnDestroy()
    {
        GameManager gameManager = Singleton<GameManager>.Instance;
        // Skipped when the game manager singleton is already gone during teardown.
        if (gameManager != null)
        {
            RechargeRankMgr rechargeMgr = gameManager.RechargeRankMgr;
            rechargeMgr.OnTickEvent -= OnTick;
            rechargeMgr.OnRechargeRankListEvent -= OnRechargeRankList;
            rechargeMgr.OnResSyncInfoEvent -= OnResSyncInfo;
            rechargeMgr.OnRankCloseEvent -= OnRankClose;
        }
    }
    private void OnRankClose()
    {
        // Ignored while the panel is closed; otherwise a tip is shown and the panel closes through
        // the scene UI manager.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        Singleton<AlertMgr>.Instance.OpenSimpleTips(LanUtil.GetLanStr(4373), null);
        OnCloseRechargeRankPanel();
    }
    private void OnPanelOpenStart(object param)
    {
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        // If the ranking is not open, the panel is left unfilled and no command is sent to the
        // manager.
        if (!rechargeMgr.IsOpen)
        {
            if (Global.DEBUG) {
                Debug.LogWarningFormat("--->RechargeRank is not open! but receive open func! check it!!!<-----");
            }
            return;
        }

        // SetLeftBox must come before InitValue, since it looks up the startDate and endDate
        // labels that InitValue writes.
        SetLeftBox(rechargeMgr.OpenNum,rechargeMgr.GetOpenRankType());
        InitValue();
        rechargeMgr.OpenPanelCommand();
    }

    private void SetDefaultShowType()
    {
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        // When recharge ranking is not open, the rank type falls back to Consume; otherwise the
        // current rank type is kept.
        if (!rechargeMgr.IsRechargeOpen)
        {
            _rankType = RechargeRankMgr.RankType.Consume;
        }
    }
    private void InitValue()
    {
        SetDefaultShowType();
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        UpdateBtnShowState();
        RechargeRankMgr.RechargeRankInfo info = rechargeMgr.GetRankInfoByType(_rankType);
        if (info == null)
        {
            if (Global.DEBUG) {
                Debug.LogWarningFormat("rechargeRank some info is null by -> {0}",_rankType);
            }
            return;
        }

        startDate.text = info.StartTime;
        endDate.text = info.EndTime;
        // Each view button hides when its reward list is empty and forces the other view. If both
        // lists are empty, both hide and the later check leaves OneDay.
        if (info.DayReward.Count == 0)
        {
            this.todayRankBtn.gameObject.SetActive(false);
            _showType = RechargeRankMgr.ShowType.All;
        }
        else
        {
            this.todayRankBtn.gameObject.SetActive(true);
        }

        if (info.SumReward.Count == 0)
        {
            this.allRankBtn.gameObject.SetActive(false);
            _showType = RechargeRankMgr.ShowType.OneDay;
        }
        else
        {
            if (info.DayReward.Count == 0)
            {
                this.allRankBtn.gameObject.transform.position = pos1.position;
            }
            else 
            {
                this.allRankBtn.gameObject.transform.position = pos2.position;
            }
            this.allRankBtn.gameObject.SetActive(true);
        }

        // Reward rows are filled by index; rows past the chosen reward list are hidden.
        SetRewardValue(_showType == RechargeRankMgr.ShowType.OneDay ? info.DayReward : info.SumReward);
    }

    private void SetSelfRank(RechargeRankBean bean)
    {
        // Rank 1 gets a fixed text. Rank 0 shows ImproveMoney with one of two texts by rank type.
        // Any other rank uses the text chosen by rank type and show type.
        if (bean.MyRank == 1)
        {
            myRank.text = LanUtil.GetLanStr(101189);
            return;
        }

        if (bean.MyRank == 0)
        {
            if (_rankType == RechargeRankMgr.RankType.Recharge) {
                // Recharge amounts are divided by 100 with integer division, so 1250 shows 12 and
                // 99 shows 0.
                int imporveGold = bean.ImproveMoney/100;
                myRank.text = string.Format(LanUtil.GetLanStr(129497), imporveGold);
            }
            else {
                myRank.text = string.Format(LanUtil.GetLanStr(129496), bean.ImproveMoney);
            }
        }
        else
        {
            myRank.text = GetTextIDByTypeAndShow(_rankType,_showType,bean);
        }
    }

    /// <summary>
    /// Picks one of four texts by rank type and show type and formats it with the rank first and
    /// the amount second. The parameters shadow the fields of the same names, and Recharge amounts
    /// are divided by 100 as in SetSelfRank.
    /// </summary>
    private string GetTextIDByTypeAndShow(RechargeRankMgr.RankType _rankType,RechargeRankMgr.ShowType _showType, RechargeRankBean bean)
    {
        string t = null;
        int textID = 0;
        if (_rankType == RechargeRankMgr.RankType.Recharge)
        {
            textID = _showType == RechargeRankMgr.ShowType.OneDay ? 101180 : 101181;
            int imporveGold = bean.ImproveMoney/100;
            t = string.Format(LanUtil.GetLanStr(textID), bean.MyRank, imporveGold);
            return t;
        }

        textID = _showType == RechargeRankMgr.ShowType.OneDay ? 101182 : 101183;
        t = string.Format(LanUtil.GetLanStr(textID), bean.MyRank, bean.ImproveMoney);
        return t;
    }
    /// <summary>
    /// Example: with 5 rows and 3 rewards, rows 0 to 2 are filled and rows 3 and 4 hidden; rewards
    /// beyond the row count are not shown.
    /// </summary>
    private void SetRewardValue(List<RankingReward> rewards)
    {
        for (int i = 0; i < rewardList.Count; i++)
        {
            rewardList[i].gameObject.SetActive(i < rewards.Count);
            if (i < rewards.Count)
                rewardList[i].InitValue(rewards[i]);
        }
    }
    #region btn call back
    private void OnClickRechargeBtn()
    {
        // Repeated clicks on the active view are ignored. Switching rank type always starts on the
        // today view, which InitValue may still change to All when there is no daily reward.
        if (_rankType == RechargeRankMgr.RankType.Recharge && _showType == RechargeRankMgr.ShowType.OneDay)
        {
            return;
        }

        _rankType = RechargeRankMgr.RankType.Recharge;
        this._showType = RechargeRankMgr.ShowType.OneDay;
        InitValue();
        OnRechargeRankList();
    }

    private void OnClickConsumeBtn()
    {
        if (_rankType == RechargeRankMgr.RankType.Consume && _showType == RechargeRankMgr.ShowType.OneDay)
        {
            return;
        }

        _rankType = RechargeRankMgr.RankType.Consume;
        this._showType = RechargeRankMgr.ShowType.OneDay;
        InitValue();
        OnRechargeRankList();
    }

    /// <summary>
    /// Only the show type changes here; the rank type stays as it is.
    /// </summary>
    private void OnClickTodayBtn()
    {
        if (_showType == RechargeRankMgr.ShowType.OneDay)
        {
            return;
        }

        this._showType = RechargeRankMgr.ShowType.OneDay;
        InitValue();
        OnRechargeRankList();
    }

    private void OnClickAllBtn()
    {
        if (_showType == RechargeRankMgr.ShowType.All)
        {
            return;
        }

        this._showType = RechargeRankMgr.ShowType.All;
        InitValue();
        OnRechargeRankList();
    }
    #endregion

    void UpdateBtnShowState()
    {
        rechargeHighLight.SetActive(_rankType == RechargeRankMgr.RankType.Recharge);
        consumeHighLight.SetActive(_rankType == RechargeRankMgr.RankType.Consume);
        todayHighLight.SetActive(_showType == RechargeRankMgr.ShowType.OneDay);
        allHighLight.SetActive(_showType == RechargeRankMgr.ShowType.All);
    }

    /// <summary>
    /// rankListOpenClose is opened from here, and the list it holds reads this panel's rank type
    /// and show type.
    /// </summary>
    void OnClickRankContentBtn()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        this.rankListOpenClose.OpenPanel();
    }

    public void OnCloseRechargeRankPanel()
    {
        // Closes through the scene UI manager when one exists.
        MainSceneUIManager mainSceneManager = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainSceneManager != null)
        {
            mainSceneManager.ClosePanel(PanelType.RechargeRankPanel);
        }
    }

    #region rankState change
    void OnTick()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        RechargeRankMgr.RechargeRankInfo info = rechargeMgr.GetRankInfoByType(_rankType);
        if (info == null)
        {
            return;
        }
        // The countdown is shown only for rankings with daily rewards. A positive TodayLeftTime is
        // formatted with TimeToString2; zero or less uses a fixed text.
        if (info.DayReward.Count == 0)
        {
            this.countDownTime.gameObject.SetActive(false);
        }
        else
        {
            this.countDownTime.gameObject.SetActive(true);
        }

        if (info.TodayLeftTime > 0)
        {
            countDownTime.text = string.Format(LanUtil.GetLanStr(101185), info.TodayLeftTime.TimeToString2());
        }
        else
        {
            countDownTime.text = LanUtil.GetLanStr(101220);
        }
    }

    void OnRechargeRankList()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        RechargeRankBean bean = rechargeMgr.GetRankListByTypeAndShowType(_rankType, _showType);
        // Without a bean for the current type and view, the rows keep their previous names.
        if (bean == null)
        {
            if (Global.DEBUG) {
                Debug.LogWarningFormat("---->rechargeRank _rankType -> {0} _showType -> {1} receive rankList is null!",_rankType,_showType);
            }
            return;
        }
        List<string> beanRankList = bean.GetRankNameList();
        // Rows with a matching name are set and rows past the name count (all of them, with no
        // names) are cleared.
        for (int i = 0; i < this.rewardList.Count; i++)
        {
            if (i < beanRankList.Count)
            {
                rewardList[i].SetRewardPlayer(beanRankList[i]);
            }
            else
            {
                rewardList[i].SetRewardPlayer(string.Empty);
            }
        }
        // The viewer's rank text comes from the same bean as the names.
        SetSelfRank(bean);
    }

    void OnResSyncInfo()
    {
        RechargeRankMgr rechargeMgr = Singleton<GameManager>.Instance.RechargeRankMgr;
        int openNum = rechargeMgr.OpenNum;
        RechargeRankMgr.RankType type =  rechargeMgr.GetOpenRankType();
        // Nothing changes when the number of open rankings and their type match what the side box
        // was built with.
        if (oldModeNum == rechargeMgr.OpenNum && oldRankType == type) 
        {
            return;
        }
        // With only one ranking open, the view switches to that ranking's type.
        if (openNum == 1) 
        {
            _rankType = type;
        }
        // The old handlers are removed and leftBoxInit is cleared so SetLeftBox can rebuild.
        // Example: going from two open rankings to one Consume ranking unhooks both leftBox1
        // buttons and sets up leftBox2 with the consume handler.
        RemoveOldLeftBoxSetting(oldModeNum, oldRankType);
        SetLeftBox(rechargeMgr.OpenNum,type);
    }

    void SetLeftBox(int num, RechargeRankMgr.RankType _type)
    {
        if (leftBoxInit)
            return;
        leftBoxInit = true;
        oldModeNum = num;
        oldRankType = _type;
        // One open ranking uses leftBox2 with a single button labelled for that type; otherwise
        // leftBox1 carries both buttons.
        if (num == 1)
        {
            leftBox1.SetActive(false);
            leftBox2.SetActive(true);
            // All and Count are not accepted for the single button, so setup stops here before the
            // button and labels are set.
            if (_type == RechargeRankMgr.RankType.All || _type == RechargeRankMgr.RankType.Count)
            {
                if (Global.DEBUG) {
                    Debug.LogWarningFormat("type can only use recharge or Consume");
                }
                return;
            }
            leftBox2.transform.Find(string.Format("{0}/{1}", Box1, LabelText)).GetComponent<UILabel>().text = _type == RechargeRankMgr.RankType.Recharge ? LanUtil.GetLanStr(129498) : LanUtil.GetLanStr(129499);
            UIButton btn = leftBox2.transform.Find(Box1).GetComponent<UIButton>();
            if (_type == RechargeRankMgr.RankType.Recharge) {
                EventDelegate.Add(btn.onClick, new EventDelegate.Callback(OnClickRechargeBtn));
            }
                
            else {
                EventDelegate.Add(btn.onClick, new EventDelegate.Callback(OnClickConsumeBtn));  
            }
                
            // The time labels are taken from the active box, so InitValue and OnTick write into
            // the visible one.
            startDate = leftBox2.transform.Find(StartTimePath).GetComponent<UILabel>();
            endDate = leftBox2.transform.Find(EndTimePath).GetComponent<UILabel>();
            countDownTime = leftBox2.transform.Find(CountDownPath).GetComponent<UILabel>();
        }
        else
        {
            leftBox1.SetActive(true);
            leftBox2.SetActive(false);
            leftBox1.transform.Find(string.Format("{0}/{1}",Box1,LabelText)).GetComponent<UILabel>().text = LanUtil.GetLanStr(129498);
            EventDelegate.Add(leftBox1.transform.Find(Box1).GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickRechargeBtn));
            leftBox1.transform.Find(string.Format("{0}/{1}", Box2, LabelText)).GetComponent<UILabel>().text = LanUtil.GetLanStr(129499);
            EventDelegate.Add(leftBox1.transform.Find(Box2).GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickConsumeBtn));
            startDate = leftBox1.transform.Find(StartTimePath).GetComponent<UILabel>();
            endDate = leftBox1.transform.Find(EndTimePath).GetComponent<UILabel>();
            countDownTime = leftBox1.transform.Find(CountDownPath).GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Must be given the mode count and type that SetLeftBox last used, so the same buttons are
    /// looked up; callbacks are named by the same methods that SetLeftBox added.
    /// </summary>
    void RemoveOldLeftBoxSetting(int num, RechargeRankMgr.RankType _type)
    {
        if (num == 1)
        {
            UIButton btn = leftBox2.transform.Find(Box1).GetComponent<UIButton>();
            if (_type == RechargeRankMgr.RankType.Recharge)
            {
                EventDelegate.Remove(btn.onClick, new EventDelegate.Callback(OnClickRechargeBtn));
            }

            else
            {
                EventDelegate.Remove(btn.onClick, new EventDelegate.Callback(OnClickConsumeBtn));
            }
        }
        else
        {
            EventDelegate.Remove(leftBox1.transform.Find(Box1).GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickRechargeBtn));
            EventDelegate.Remove(leftBox1.transform.Find(Box2).GetComponent<UIButton>().onClick, new EventDelegate.Callback(OnClickConsumeBtn));
        }
        // Clearing the flag lets the next SetLeftBox call build the box again.
        leftBoxInit = false;
    }
    #endregion
}
