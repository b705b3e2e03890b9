using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The step before an explore level: shows the level's kind and starts it (a fight for a normal or
/// boss level, with the map team's first living members; the event for an event level) or skips
/// it; an event's result comes back in the tip, whose Next goes back to the map, as do the close
/// button and a skip once the map has moved on. A map given up closes it.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ExplorePreparePanel : MonoBehaviour
{
    /// <summary>The level kinds' texts, in ExploreType's order.</summary>
    private const int LEVEL_TYPE_TEXT = 101680;

    public UILabel levelType;
    public UIButton startBtn;
    public UIButton skipBtn;
    public UIButton closeBtn;
    public ExploreEventTip eventTip;

    private OpenClosePanel _openClosePanel;
    private ExploreType _type;
    private bool _isSkipped;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(startBtn.onClick, OnStartClick);
        EventDelegate.Add(skipBtn.onClick, OnSkipClick);
        EventDelegate.Add(closeBtn.onClick, OnShowTips);
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        mgr.OnExcutedLevelEvent += OnExcutedLevel;
        mgr.OnSkipUpResultEvent += OnSkipUpResult;
        mgr.OnExploreInfoChangedEvent += OnExploreInfoChanged;
    }

    void OnDestroy()
    {
        _openClosePanel.OnOpenStartEvent -= OnOpenPanelStart;
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.ExploreMgr.OnExcutedLevelEvent -= OnExcutedLevel;
            gameMgr.ExploreMgr.OnSkipUpResultEvent -= OnSkipUpResult;
            gameMgr.ExploreMgr.OnExploreInfoChangedEvent -= OnExploreInfoChanged;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        _type = (ExploreType)param;
        levelType.text = LanUtil.GetLanStr(LEVEL_TYPE_TEXT + (int)_type);
        eventTip.gameObject.SetActive(false);
        _isSkipped = false;
    }

    private bool IsEvent
    {
        get { return _type == ExploreType.EventFixd || _type == ExploreType.EventRandom; }
    }

    private void OnStartClick()
    {
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        if (IsEvent)
        {
            mgr.ReqExecute();
            return;
        }
        // The fight takes the first living members of the map's team.
        List<int> fighters = new List<int>();
        for (int i = 0; i < mgr.SelectCharList.Count && fighters.Count < ExploreMgr.MIN_CHARACTER_COUNT; i++)
        {
            if (mgr.GetCharaHp(mgr.SelectCharList[i]) > 0)
            {
                fighters.Add(mgr.SelectCharList[i]);
            }
        }
        mgr.FightingCharacterList = fighters;
        // The line-up that fights, which the result screen shows.
        GameManager.Instance.BattlePrepareMgr.ResetPrepareBattle(BattleSystemType.Explore, fighters, mgr.OpponetFightGroup);
        ExploreMgr.ExploreEnterFightResult result = mgr.EnterMap();
        if (result != ExploreMgr.ExploreEnterFightResult.Success)
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(FightTipId(result)));
        }
    }

    private void OnSkipClick()
    {
        ExploreMgr.ExploreSkipResult result = GameManager.Instance.ExploreMgr.ReqSkipUp();
        if (result != ExploreMgr.ExploreSkipResult.Success)
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(SkipTipId(result)));
        }
    }

    private static int FightTipId(ExploreMgr.ExploreEnterFightResult result)
    {
        switch (result)
        {
            case ExploreMgr.ExploreEnterFightResult.SystemLocked:
                return 101764;
            case ExploreMgr.ExploreEnterFightResult.NotEnoughChar:
                return 101668;
            case ExploreMgr.ExploreEnterFightResult.HealthNotEnough:
                return 101765;
            case ExploreMgr.ExploreEnterFightResult.InFight:
                return 101766;
            default:
                return 101767;
        }
    }

    private static int SkipTipId(ExploreMgr.ExploreSkipResult result)
    {
        switch (result)
        {
            case ExploreMgr.ExploreSkipResult.TimeOut:
                return 101768;
            case ExploreMgr.ExploreSkipResult.CanNotSkip:
                return 101769;
            case ExploreMgr.ExploreSkipResult.HealthNotEnough:
                return 101765;
            default:
                return 101770;
        }
    }

    private void OnExcutedLevel()
    {
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        if (!_openClosePanel.IsOpened || mgr.EventExcutedList.Count == 0)
        {
            return;
        }
        eventTip.SetEventTip(mgr.EventExcutedList[0]);
    }

    /// <summary>
    /// The skip's reply comes before the map's new level: a skipped level goes back to the map once
    /// that has come.
    /// </summary>
    private void OnSkipUpResult(ExploreMgr.ExploreSkipResult result)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        _isSkipped = result == ExploreMgr.ExploreSkipResult.Success;
        if (!_isSkipped)
        {
            AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(SkipTipId(result)));
        }
    }

    private void OnExploreInfoChanged()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        if (GameManager.Instance.ExploreMgr.CurLevelId == 0)
        {
            _openClosePanel.Close();
        }
        else if (_isSkipped)
        {
            OnShowTips();
        }
    }

    public void OnShowTips()
    {
        _openClosePanel.Close();
        UIManager.Instance.OpenPanel(PanelType.ExploreMapPanel, false, MapEntranceType.Formal);
    }
}
