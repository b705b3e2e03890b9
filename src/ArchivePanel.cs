/*
 * Hosts the archive screen: six main-category toggles, the ArchiveSubTab list of sub-tabs, and the
 * ArchiveDefaultPanel detail pane. Control flows from toggle to OnChangeTag to subTab.Init. The
 * sub-tab list then raises SelectEvent, which reaches OnSelectSubTab and then
 * archiveDefaultPanel.Init. Changes reported by ArchiveMgr.SingleArchiveChangeEvent refresh the
 * red dots, the detail view and the sub-tab row. Most handlers ignore events while the
 * OpenClosePanel is not open.
 */
using UnityEngine;
using System;
using usercmd;

/// <summary>
/// 档案馆
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ArchivePanel : MonoBehaviour
{
    public UIToggle skillToggle;                //战斗
    public UIToggle contorlToggle;              //控制
    public UIToggle forceToggle;                //力量
    public UIToggle monsterToggle;              //怪物
    public UIToggle poleToggle;                 //名产
    public UIToggle otherToggle;                //其他
    /// <summary>
    /// Red-dot objects, one per category; CheckIsCanActive writes indices 0 to 5.
    /// </summary>
    public GameObject[] newArchiveList;         //红点控制
    public ArchiveSubTab subTab;                //头像面板
    public UIButton btnClose;                   //关闭按钮
    public ArchiveDefaultPanel archiveDefaultPanel;
    public EventDelegate playActiveEffect;
    /// <summary>
    /// The main tab last passed to subTab.Init by OnChangeTag. It starts at the enum's default
    /// value.
    /// </summary>
    private MainArchiveTab _curFilterType;          //tips类型标记
    private OpenClosePanel _openClosePanel;

    #region Unity Events
    void Awake()
    {
        // On a missing binding, Awake logs (only in debug) and returns before subscribing to
        // anything.
        if (skillToggle == null || contorlToggle == null || forceToggle == null
            || btnClose == null || monsterToggle == null || poleToggle == null || archiveDefaultPanel == null)
        {
            if (Global.DEBUG)
                Debug.LogError("Component not bind properly!");
            return;
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        // The left side is refreshed at the start of every open, in OnPanelOpenStart.
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;
        EventDelegate.Add(btnClose.onClick, OnOpenMainPanel);//关闭按钮

        EventDelegate.Add(skillToggle.onChange, OnChangeTag);//档案
        EventDelegate.Add(contorlToggle.onChange, OnChangeTag);//档案
        EventDelegate.Add(forceToggle.onChange, OnChangeTag);//档案
        EventDelegate.Add(monsterToggle.onChange, OnChangeTag);//档案
        EventDelegate.Add(poleToggle.onChange, OnChangeTag);//档案
        EventDelegate.Add(otherToggle.onChange, OnChangeTag);//档案
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        archiveMgr.SingleArchiveChangeEvent += OnSingleArchiveInfoChanged;
        ItemManager itemMgr = Singleton<GameManager>.Instance.ItemMgr;
        itemMgr.OnItemInfoChangedEvent += OnItemInfoChanged;

        subTab.SelectEvent += OnSelectSubTab;
    }

    void OnDestroy()
    {
        GameManager gm = Singleton<GameManager>.Instance;
        if(gm != null)
        {
            ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
            archiveMgr.SingleArchiveChangeEvent -= OnSingleArchiveInfoChanged;
        }


        if(subTab != null)
        {
            subTab.SelectEvent -= OnSelectSubTab;
        }

    }


    #endregion
    /// <summary>
    /// 面板打开开始调用
    /// </summary>
    /// <param name="param"></param>
    void OnPanelOpenStart(object param)
    {
        //检查是否能激活档案
        CheckIsCanActive();
        //刷新左侧Tab
        UIToggle curMainToggle = CheckScelectToggle(MainArchiveTab.Force);
        // Turning on a toggle that is already on raises no onChange, so in that case the sub-tab
        // list is initialized directly. Otherwise the assignment below fires OnChangeTag.
        if (curMainToggle.value)
        {
            subTab.Init(MainArchiveTab.Force);

        }
        curMainToggle.value = true;




    }

    #region 界面切换
    public void OnOpenMainPanel()
    {
        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;

        if (mgr != null)
        {
            mgr.ClosePanel(PanelType.ArchiveSystemPanel);
        }
    }
    #endregion

    #region 更新界面数据
    // 选中长条
    void OnSelectSubTab(MainArchiveTab mainArchiveTab, int subTab)
    {
        // Selections that arrive while the panel is closed are dropped.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        //显示预览图
        UpdateDefaultPanel(mainArchiveTab, subTab);
    }

    //更新右侧默认界面
    void UpdateDefaultPanel(MainArchiveTab mainArchiveTab, int headsubTab)
    {
        archiveDefaultPanel.Init(mainArchiveTab, headsubTab);
    }

    // 改变标签
    void OnChangeTag()
    {
        // onChange fires for the toggle turning off as well as the one turning on; only the one
        // turning on is handled.
        if (!_openClosePanel.IsOpened || !UIToggle.current.value)
        {
            return;
        }

        //更新左侧菜单
        MainArchiveTab tag = CheckSelectTag();
        // The sub-tab list is re-initialized only when the category actually changes.
        if (_curFilterType != tag)
        {
            _curFilterType = tag;
            //子Tab确定
            subTab.Init(_curFilterType);
        }
    }
    #endregion

    #region Archive,
    //来检测有没有可以激活的档案
    void CheckIsCanActive()
    {
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        // Sets the red dot for every MainArchiveTab value. The mapping is Force to 0, skill to 1,
        // Pole to 2, Monster to 4, Other to 5, and any remaining value, such as Control, to 3.
        foreach (MainArchiveTab mainGroup in Enum.GetValues(typeof(MainArchiveTab)))
        {
            MainArchive mainArchive = archiveMgr.GetArchiveMain(mainGroup);
            bool isHas = mainArchive.HasCanActiveArchive();
            if (mainGroup == MainArchiveTab.Force)
            {
                newArchiveList[0].SetActive(isHas);
            }
            else if (mainGroup == MainArchiveTab.skill)
            {
                newArchiveList[1].SetActive(isHas);
            }
            else if (mainGroup == MainArchiveTab.Pole)
            {
                newArchiveList[2].SetActive(isHas);
            }
            else if (mainGroup == MainArchiveTab.Monster)
            {
                newArchiveList[4].SetActive(isHas);
            }
            else if (mainGroup == MainArchiveTab.Other)
            {
                newArchiveList[5].SetActive(isHas);
            }
            else
            {
                newArchiveList[3].SetActive(isHas);
            }

        }
    }
    /// <summary>
    /// 菜单行档案消息回调
    /// </summary>
    /// <param name="archiveId">档案ID .</param>
    /// <param name="archiveChangeType">改变的消息类型.</param>
    void OnSingleArchiveInfoChanged(int archiveId, ArchiveChangeType archiveChangeType)
    {
        //面板关闭状态
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        //激活播放激活效果
        if (archiveChangeType == ArchiveChangeType.Active && playActiveEffect != null)
        {
            playActiveEffect.Execute();
        }

        //一键激活播放激活效果
        if (archiveChangeType == ArchiveChangeType.OneKeyActive && playActiveEffect != null)
        {
            playActiveEffect.Execute();
        }

        // 检查是否可激活的档案
        CheckIsCanActive();

        // 更新立绘预览
        archiveDefaultPanel.UpdateArchive(archiveId);

        // 更新长条状态
        subTab.UpdateTabStatus(archiveId);
    }
    #endregion

    #region 辅助

    /// <summary>
    /// Returns the tab of the first toggle that is on, checked in the order Pole, Monster, Force,
    /// skill, Control. Other is returned when none of these is on.
    /// </summary>
    MainArchiveTab CheckSelectTag()
    {
        //档案标签显示
        if (poleToggle.value)
        {
            return MainArchiveTab.Pole;
        }
        if (monsterToggle.value)
        {
            return MainArchiveTab.Monster;
        }

        if (forceToggle.value)
        {
            return MainArchiveTab.Force;
        }

        if (skillToggle.value)
        {
            return MainArchiveTab.skill;
        }
        if (contorlToggle.value)
        {
            return MainArchiveTab.Control;
        }

        return MainArchiveTab.Other;
    }

    /// <summary>
    /// The reverse of CheckSelectTag: maps a tab to its toggle and falls back to otherToggle.
    /// </summary>
    UIToggle CheckScelectToggle(MainArchiveTab mainGroup)
    {
        //档案标签显示
        if (mainGroup == MainArchiveTab.Pole)
        {
            return poleToggle;
        }
        if (mainGroup == MainArchiveTab.Monster)
        {
            return monsterToggle;
        }

        if (mainGroup == MainArchiveTab.Force)
        {
            return forceToggle;
        }

        if (mainGroup == MainArchiveTab.skill)
        {
            return skillToggle;
        }
        if (mainGroup == MainArchiveTab.Control)
        {
            return contorlToggle;
        }

        return otherToggle;
    }

    void OnItemInfoChanged(ItemInfo itemInfo, int oldCount)
    {
    }
    /// <summary>
    /// Asks the scene UI manager to close this panel, as OnOpenMainPanel does; nothing happens when
    /// no manager exists.
    /// </summary>
    public void ClosePanel()
    {
        MainSceneUIManager mgr = SceneSingleton<MainSceneUIManager>.Instance;

        if (mgr != null)
        {
            mgr.ClosePanel(PanelType.ArchiveSystemPanel);
        }
    }
    #endregion
}
