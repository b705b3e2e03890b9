using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The step before an explore level: shows the level's kind and starts it (a fight for a normal or
/// boss level, with the map team's first living members; the event for an event level) or skips
/// it; an event's result comes back in the tip, whose Next closes this panel for the map.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ExplorePreparePanel : MonoBehaviour
{
    public UILabel levelType;
    public UIButton startBtn;
    public UIButton skipBtn;
    public ExploreEventTip eventTip;

    private OpenClosePanel _openClosePanel;
    private ExploreType _type;

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        EventDelegate.Add(startBtn.onClick, OnStartClick);
        EventDelegate.Add(skipBtn.onClick, OnSkipClick);
        GameManager.Instance.ExploreMgr.OnExcutedLevelEvent += OnExcutedLevel;
    }

    void OnDestroy()
    {
        _openClosePanel.OnOpenStartEvent -= OnOpenPanelStart;
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.ExploreMgr.OnExcutedLevelEvent -= OnExcutedLevel;
        }
    }

    private void OnOpenPanelStart(object param)
    {
        _type = (ExploreType)param;
        levelType.text = _type.ToString();
        eventTip.gameObject.SetActive(false);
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
            AlertMgr.Instance.OpenSimpleTips(result.ToString());
        }
    }

    private void OnSkipClick()
    {
        ExploreMgr.ExploreSkipResult result = GameManager.Instance.ExploreMgr.ReqSkipUp();
        if (result != ExploreMgr.ExploreSkipResult.Success)
        {
            AlertMgr.Instance.OpenSimpleTips(result.ToString());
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

    public void OnShowTips()
    {
        _openClosePanel.Close();
    }
}
