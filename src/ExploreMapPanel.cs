/*
 * Drives the exploration map screen: when the panel begins opening it refreshes progress, path
 * lines, map items and buff icons, then either highlights the current level or starts the
 * automatic advance to the next one. Changes from ExploreMgr (explored list, timeout) and from map
 * items and lines come in through events that are subscribed in Awake and removed in OnDestroy.
 * The automatic path runs AutoNextLevel, then either a tip, a fork tip, or StartNextLevel;
 * StartNextLevel either moves straight on or plays line animations whose finish event calls
 * SetCurLevel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExploreMapPanel : MonoBehaviour
{
    public UIButton returnBtn;
    public UIButton giveUpBtn;
    public UIButton challengeBtn;
    public UIButton closeTipBtn;
    public UIButton showProgressBtn;  //显示进度提示框
    public UIButton closeProgressBtn; //关闭进度提示框

    public UILabel progressLabel;
    public UILabel previewTipLabel;
    public GameObject progressTip;

    public ExploreMapItemTip mapItemTip;
    public GameObject buffRegion;
    public ExploreMapBuffIco buffTemple;
    public UIScrollView scrollView;
    public UIGrid buffGrid;

    public List<ExploreMapItem> mapList = null;
    public List<ExploreMapLine> mapLineList = null;
    public UIPlayTween curSelectLevel; //当前选中关卡
    public ExploreMapAutoNextTip autoTip;
    public ExploreMapForkTipPanel forkTip;

    //地图电影点击事件范围值
    public float screenLeftX;
    public float screenRightX;
    public float screenUpY;
    public float screenDownY;

    /// <summary>
    /// Cached in Awake; its IsOpened flag gates the event handlers, so updates that arrive while
    /// the panel is closed are ignored.
    /// </summary>
    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Pool of buff icons, seeded from buffGrid's existing children and grown by GetBuffIco; icons
    /// are hidden, never destroyed.
    /// </summary>
    List<ExploreMapBuffIco> _buffList = new List<ExploreMapBuffIco>();

    void Awake()
    {
        if(returnBtn==null || giveUpBtn ==null || challengeBtn==null || progressLabel == null 
           || previewTipLabel == null || mapItemTip == null || closeTipBtn == null 
           || buffGrid == null || scrollView == null || buffTemple == null || progressTip == null
		   || autoTip == null || forkTip == null || showProgressBtn == null || closeProgressBtn == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ExploreMapPanel component not bind!");
        }

        // Fills the pool in place with icons already under the grid, so SetBuffList reuses them
        // before cloning buffTemple.
        this.buffGrid.GetComponentsInChildren<ExploreMapBuffIco>(this._buffList);
        EventDelegate.Add(returnBtn.onClick, OnReturnClick);
        EventDelegate.Add(giveUpBtn.onClick, OnGiveUpClick);
        EventDelegate.Add(challengeBtn.onClick, OnEnterNext);
        EventDelegate.Add(closeTipBtn.onClick, OnCloseTip);
        EventDelegate.Add(showProgressBtn.onClick,OnShowProcessTip); 
        EventDelegate.Add(closeProgressBtn.onClick,OnCloseProcessTip);

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenPanelStart;
        _openClosePanel.OnCloseFinishedEvent += OnCloseFinished;

        ExploreMgr em = GameManager.Instance.ExploreMgr;
        em.OnExploredListChangedEvent += SetProcess;
        em.OnTimeOutEvent += OnTimeOut;
        // Every map item and line gets a handler here; OnDestroy removes the same handlers, so
        // both lists must hold the same entries at both times.
        for (int i=0 ; i<mapList.Count ; i++)
        {
            mapList[i].SelectEvent += OnSelect;
        }
        foreach (var item in mapLineList)
        {
            item.lineShowFinishEvent += OnShowLineFinish;
        }
    }

    void OnDestroy()
    {
        if(_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenPanelStart;
            _openClosePanel.OnCloseFinishedEvent -= OnCloseFinished;
        }

        GameManager gm = GameManager.Instance;
        // The GameManager instance is checked because it may already be gone when this panel is
        // destroyed during teardown.
        if (gm != null)
        {
            gm.ExploreMgr.OnExploredListChangedEvent -= SetProcess;
            gm.ExploreMgr.OnTimeOutEvent -= OnTimeOut;
        }
        for (int i = 0; i < mapList.Count; i++)
        {
            mapList[i].SelectEvent -= OnSelect;
        }
        foreach (var item in mapLineList)
        {
            item.lineShowFinishEvent -= OnShowLineFinish;
        }
    }

    void OnOpenPanelStart(object param)
    {
        ExploreMgr exploreMgr = GameManager.Instance.ExploreMgr;
        // The open parameter must be a boxed int; unboxing anything else throws. The int is then
        // cast to the entrance enum.
        MapEntranceType entranceType = (MapEntranceType)(int)param;
        bool isFormal = entranceType == MapEntranceType.Formal;
        // With no time left the panel shows the timeout path and skips all map setup.
        if (exploreMgr.LessTime == 0)
        {
            OnTimeOut();
            return;
        }
        if (entranceType == MapEntranceType.AutoNext)
        {
            exploreMgr.SetIsNeedPlayEffect = true;
        }
        InitMapInfo(isFormal, entranceType);
        scrollView.ResetPosition();
        // The return button is hidden only for AutoNext, where the panel advances by itself.
        returnBtn.gameObject.SetActive(!(entranceType == MapEntranceType.AutoNext));
        if(entranceType == MapEntranceType.AutoNext)
            AutoNextLevel();
        else
        { 
            SetCurLevel();
        }
    }

    void OnCloseFinished()
    {
        UIManager uiMgr = UIManager.Instance;
        if (uiMgr.IsPanelOpend(PanelType.ExploreMapBuffTip))
            uiMgr.ClosePanel(PanelType.ExploreMapBuffTip, false);
    }

    //更新地图UI界面
    void InitMapInfo(bool isFormal, MapEntranceType entranceType)
    {
        SetProcess();
        SetLineState();
        InitMap();
        ExploreMgr em = GameManager.Instance.ExploreMgr;
        ExploreMgr.ExploreAutoEnter enterType = em.CanEnterNext();
        // The "not enough characters" tip is shown here only when not entering as Formal;
        // AutoNextLevel may show the tip again for AutoNext entries.
        if (enterType == ExploreMgr.ExploreAutoEnter.NotEnoughChar && entranceType != MapEntranceType.Formal)
        {
            autoTip.SetMapAutoNext(enterType);
        }
        previewTipLabel.gameObject.SetActive(!isFormal);
        giveUpBtn.gameObject.SetActive(isFormal);
        challengeBtn.gameObject.SetActive(isFormal);
        buffRegion.SetActive(entranceType != MapEntranceType.Preview);
        if(entranceType != MapEntranceType.Formal)
            SetBuffList();
    }

    void SetProcess()
    {
        // Progress events can fire while the panel is closed; they are ignored and SetProcess runs
        // again from InitMapInfo on the next open.
        if (!_openClosePanel.IsOpened)
            return;

        ExploreMgr em = GameManager.Instance.ExploreMgr;
        int total = ConfigManager.Instance.ExploreCopyConfig.ConfigList.Count;
        // The ratio is formatted by language string 5809; for example 3 finished of 12 configured
        // levels passes 0.25.
        progressLabel.text = string.Format(LanUtil.GetLanStr(5809), em.FinshCount / (float)total);
    }

    void InitMap()
    {
        for (int i = 0; i < mapList.Count; i++)
        {
            mapList[i].UpdateItemInfo();
        }
    }

    void SetLineState()
    {
        for (int j = 0; j < mapLineList.Count; j++)
        {
            mapLineList[j].SetExploredState();
        }
    }

    public void AutoNextLevel()
    {
        ExploreMgr exploreMgr = GameManager.Instance.ExploreMgr;
        ExploreMgr.ExploreAutoEnter entarenceType = exploreMgr.CanEnterNext();
        bool firstFinish = exploreMgr.IsFirstFinish;

        //偷懒的做法，精力不够，直接返回
        if (entarenceType == ExploreMgr.ExploreAutoEnter.NotEnoughChar || entarenceType == ExploreMgr.ExploreAutoEnter.NotOpen || firstFinish)
        {
            autoTip.SetMapAutoNext(entarenceType);
        }
        else
        {
            List<string> tipList = exploreMgr.GetForkTipsList(exploreMgr.PreLevelId);
            if (tipList.Count > 0)
            {
                forkTip.OpenForkTip(exploreMgr.PreLevelId);
            }
            else
            {
                StartNextLevel();
            }
        }
    }

    public void StartNextLevel()
    {
        ExploreMgr exploreMgr = GameManager.Instance.ExploreMgr;
        int curId = exploreMgr.CurLevelId;
        // An already explored level skips the line animation: it is highlighted and OnEnterNext is
        // invoked by name after 3 seconds, so renaming OnEnterNext breaks this call.
        if (exploreMgr.IsLevelExplored(curId)) //已经探险达成
        {
            SetCurLevel();
            Invoke("OnEnterNext", 3f);
            return;
        }

        int preId = exploreMgr.PreLevelId;
        // Each line decides its own animation from the current and previous ids; the line-finish
        // event then moves the highlight through OnShowLineFinish.
        foreach (var item in mapLineList)
        {
            item.SetLineState(curId, preId);
        }
    }

    void OnShowLineFinish()
    {
        if (!_openClosePanel.IsOpened)
            return;

        SetCurLevel();
    }

    void SetCurLevel()
    {
        // The shared highlight object is reparented onto the current level's item and centred
        // there before its tween replays.
        Transform tran = curSelectLevel.transform;
        ExploreMapItem mapItem = GetMapItem(GameManager.Instance.ExploreMgr.CurLevelId);
        // With no matching item the highlight stays where it was.
        if(mapItem==null)
            return;

        tran.parent = mapItem.transform;
        tran.localPosition = Vector3.zero;
        curSelectLevel.PlayForward();
    }

    /// <summary>
    /// Linear search by LevelId; returns the first match, or null with a debug warning.
    /// </summary>
    ExploreMapItem GetMapItem(int mapId)
    {
        foreach (var item in mapList)
        {
            if (item.LevelId == mapId)
                return item;
        }
        if (Global.DEBUG)
            Debug.LogWarning(string.Format("failed to GetMapItem Id is :{0} in mapList", mapId));
        return null;
    }

    void SetBuffList()
    {
        ExploreMgr exploreMgr = GameManager.Instance.ExploreMgr;
        List<ExploreMgr.BuffTip> tipList = exploreMgr.BuffTipList;
        int i = 0;
        // The index is shared by both loops: the first fills one icon per tip, the second hides
        // the remaining pooled icons. Example: 5 tips with 3 pooled icons clones 2; a later call
        // with 2 tips hides icons 2 to 4.
        for (; i < tipList.Count; i++)
        {
            ExploreMapBuffIco ico = GetBuffIco(i);
            ExploreMgr.BuffTip tip = tipList[i];
            ico.UpdateIco(tip.info);
        }

        for(;i<_buffList.Count;i++)
            _buffList[i].gameObject.SetActive(false);
        // Reposition lays out the grid again after icons were shown or hidden.
        buffGrid.Reposition();
    }

    private ExploreMapBuffIco GetBuffIco(int index)
    {
        ExploreMapBuffIco buffIco=null;
        // Indexes below the pool size reuse an icon. Otherwise the template is cloned under the
        // template's parent with its scale, so the clone sits in the grid like the others.
        if (index < _buffList.Count)
            buffIco = _buffList[index];
        else
        {
            Transform trans = buffTemple.transform;
            buffIco = Instantiate(buffTemple, trans.position, trans.rotation);
            buffIco.transform.parent = trans.parent;
            buffIco.transform.localScale = trans.localScale;
            this._buffList.Add(buffIco);
        }
        // Reused icons may have been hidden by an earlier SetBuffList, so each returned icon is
        // activated.
        buffIco.gameObject.SetActive(true);
        return buffIco;
    }

    public void OnReturnClick()
    {
        _openClosePanel.ClosePanel();
        UIManager.Instance.OpenPanel(PanelType.ExplorePanel, false);
    }

    void OnGiveUpClick()
    {
        AlertMgr.Instance.OpenYesOrNoPanel(LanUtil.GetLanStr(101675), GiveUpCallBack, null, null, true);
    }

    /// <summary>
    /// The give-up request is sent only when the alert is confirmed; the map then closes and the
    /// explore panel opens.
    /// </summary>
    void GiveUpCallBack(bool yesOrNo)
    {
        if (yesOrNo)
        {
            GameManager.Instance.ExploreMgr.ReqGiverUp();
            _openClosePanel.ClosePanel();
            UIManager.Instance.OpenPanel(PanelType.ExplorePanel, false);
        }
    }

    //放弃探索，在副本被强制退出(没打赢)的时候调用，不等服务器回消息，立即关闭界面
    public void GiveUpImmediate()
    {
        GameManager.Instance.ExploreMgr.ReqGiverUp();
        _openClosePanel.ClosePanel();
        UIManager.Instance.OpenPanel(PanelType.ExplorePanel, false);
    }

    public void OnEnterNext()
    {
        // The map closes before the level check, so a level id of 0 leaves no panel opened from
        // here.
        _openClosePanel.Close(false);
        int levelId = GameManager.Instance.ExploreMgr.CurLevelId;
        if (levelId == 0)
            return;

        ExploreCopyConfig config = ExploreMgr.GetExploreCopyConfig(levelId);
        // The prepare panel receives the level's CopyType from its config, cast to ExploreType.
        UIManager.Instance.OpenPanel(PanelType.ExplorePreparePanel, false, (ExploreType)config.CopyType);
    }

    void OnSelect(int levelId)
    {
        ExploreMapItem item = null;
        for (int i = 0; i < mapList.Count; i++)
        {
            if (mapList[i].LevelId == levelId)
            {
                item = mapList[i];
                break;
            }
        }
        // An unknown level id hides the tip instead of showing stale data.
        if (item == null)
        {
            mapItemTip.gameObject.SetActive(false);
            return;
        }

        mapItemTip.gameObject.SetActive(true);
        // The tip is placed at the item's local position, clamped to the configured bounds so it
        // stays on screen.
        mapItemTip.transform.localPosition = UpdateLocation(item.transform.localPosition);
        mapItemTip.SetTipInfo(levelId);
    }


    /// <summary>
    /// Clamps each axis on its own to the inspector bounds; for example, with screenRightX 400, a
    /// position x of 520 becomes 400 and y is unchanged if inside the bounds.
    /// </summary>
    private Vector3 UpdateLocation(Vector3 postion)
    {
        Vector3 resultV3 = postion;
        if (postion.x > screenRightX)
        {
            resultV3.x = screenRightX;
        }

        if (postion.x < screenLeftX)
        {
            resultV3.x = screenLeftX;
        }

        if (postion.y > screenUpY)
        {
            resultV3.y = screenUpY;
        }

        if (postion.y < screenDownY)
        {
            resultV3.y = screenDownY;
        }
        return resultV3;
    }

    void OnCloseTip()
    {
        mapItemTip.gameObject.SetActive(false);
    }
    void OnCloseProcessTip()
    {
        progressTip.gameObject.SetActive(false);
    }
    void OnShowProcessTip()
    {
        progressTip.gameObject.SetActive(true);
    }

    void OnTimeOut()
    {
        // A timeout is ignored while the panel is closed or a battle is running; otherwise the
        // panel is closed through MainSceneUIManager, if present, and a tip is shown.
        if (!_openClosePanel.IsOpened || GameManager.Instance.ExploreMgr.IsInBattle)
            return;
        
        MainSceneUIManager msui = MainSceneUIManager.Instance;
        if(msui != null)
            msui.ClosePanel(PanelType.ExploreMapPanel);
        AlertMgr.Instance.OpenSimpleTips(LanUtil.GetLanStr(101664), null);
    }
}
