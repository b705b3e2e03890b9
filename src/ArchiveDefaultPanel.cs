/*
 * Drives the right-hand pane of the archive screen. It has two parts: a recycled list of portrait
 * items for one main tab and sub-tab, and a detail view for the chosen archive (portrait, name,
 * activation condition and status button). Init fetches and sorts the archive list from the
 * archive manager, resizes the wrap content and picks a default entry. The wrap content then calls
 * OnUpdateItem to bind each pooled ArchiveItem to an archive id by real index. _curArchiveItem is
 * the shared selection that the detail view, the status button and the preview popup all read;
 * ArchiveItem writes it through CurArchiveItem before calling UpdateArchive.
 */
using UnityEngine;
using System.Collections.Generic;
using usercmd;

/// <summary>
/// 档案馆 —— 右侧默认界面
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ArchiveDefaultPanel : MonoBehaviour
{


    public UILabel archiveNameLable;            //头像名称
    public UILabel archiveDescribe;             //头像描述
    public UILabel activeCondition;
    
    public UIScrollView scrollView;         //整个的scrollView
    public UIButton statusButton;           //点击按钮
    public UILabel labstatus;               //按钮文字
    public UIButton oneKeyActive;           //一键激活按钮

    public GameObject unActive;
    public Transform activityImgScroe;
    public PortraitController activityImg;   //左边头像
    public UILabel CharacterDes;             //角色描述 
    public UIButton labClickButton;         //点击查看文本
    public SingleArchivePanel singleArchivePanel;
    public OpenClosePanel singleArchivePanelOpenClose;
    public UICenterOnChild archiveCenterController;
    public GameObject itemObject;           //道具
    public ItemIconInfo itemIconInfo;       //道具容器
    public UIWrapContent wrapArchiveList;   //可以缩到队列

    private OpenClosePanel _openClosePane;
    /// <summary>
    /// Item that was last centered, kept so OnCenter can clear its selection when a different item
    /// takes the center.
    /// </summary>
    private ArchiveItem lastTimeArchiveItem;
    /// <summary>
    /// The main tab and sub-tab given to Init. OnUpdateItem re-queries the list with them, so they
    /// must match the list the wrap content was sized from.
    /// </summary>
    private MainArchiveTab _curMainArchiveTab;
    private UITexture _uiTexture;
    private int _curSubTab;

    /// <summary>
    /// Id of the archive shown in the detail view. UpdateArchive redraws only when its argument
    /// equals this value.
    /// </summary>
    private int _curArchiveItem;
    /// <summary>
    /// NGUI color tags spliced into the condition text: RED when the archive is NotActivate, GREEN
    /// for any other non-active status.
    /// </summary>
    private const string RED = "[FF0000]";
    private const string GREEN = "[00ff00]";
    /// <summary>
    /// ArchiveItem components of the wrap content's pooled children, in ItemList order, so an index
    /// here is the wrapIndex that OnUpdateItem receives.
    /// </summary>
    private List<ArchiveItem> _archiveItemList = new List<ArchiveItem>();
    #region Unity Events

    /// <summary>
    /// Written by ArchiveItem.UpdateSelectInfo just before it calls UpdateArchive, so the id check
    /// in UpdateArchive passes.
    /// </summary>
    public int CurArchiveItem
    {
        get { return _curArchiveItem; }
        set { _curArchiveItem = value; }
    }

    
    void Awake()
    {
        // A missing binding is only logged, and only when Global.DEBUG is set; Awake still goes on
        // to read and subscribe to the bindings.
        if (wrapArchiveList == null || scrollView == null || archiveNameLable == null || archiveNameLable == null || archiveDescribe == null
            || CharacterDes == null || labClickButton == null || activeCondition == null || oneKeyActive == null || activityImgScroe == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ArchiveDefaultPanel component not bind! ");
        }

        _openClosePane = GetComponent<OpenClosePanel>();

        // The portrait texture, which UpdateArchive tints black while the archive is locked and
        // white once it is active.
        _uiTexture = activityImg.GetComponent<UITexture>();

        // The wrap content calls OnInitItemList when it builds its pooled children, OnAddItem for
        // each child added later, and OnUpdateItem whenever a child is given a new real index.
        wrapArchiveList.onInitializeItem += OnUpdateItem;
        wrapArchiveList.OnInitItemList += OnInitItemList;
        wrapArchiveList.OnAddItemEvent += OnAddItem;
        // Centering an item drives selection; see OnCenter.
        archiveCenterController.onCenter += OnCenter;
        

        EventDelegate.Add(statusButton.onClick, OnChangeStatus);
        EventDelegate.Add(oneKeyActive.onClick, OnOneKeyActive);//一键激活
    }

    void OnDestroy()
    {
        // Removes the Awake subscriptions, guarded so a destroyed or unbound component is skipped.
        if(wrapArchiveList != null)
        {
            wrapArchiveList.onInitializeItem -= OnUpdateItem;
            wrapArchiveList.OnInitItemList -= OnInitItemList;
            wrapArchiveList.OnAddItemEvent -= OnAddItem;
        }

        if (archiveCenterController != null)
        {
            archiveCenterController.onCenter -= OnCenter;
        }
    }

    /// <summary>
    /// Marks the centered item selected and deselects the previously centered one. Setting IsSelect
    /// to true runs ArchiveItem.OnSelected, which plays the select tween and pushes the item's id
    /// into this panel. Objects without an ArchiveItem are ignored.
    /// </summary>
    void OnCenter(GameObject centerObj)
    {
        if (centerObj == null)
        {
            return;
        }
        ArchiveItem centerItem = centerObj.GetComponent<ArchiveItem>();
        if (centerItem == null)
        {
            return;
        }

        centerItem.IsSelect = true;

        // Skipped when the same item is re-centered, so its selection is not switched off again.
        if (lastTimeArchiveItem != null && lastTimeArchiveItem != centerItem)
        {
            lastTimeArchiveItem.IsSelect = false;
        }

        lastTimeArchiveItem = centerItem;
    }

    /// <summary>
    /// Raised by an item's SelectEvent with its archive id; deselects all the others.
    /// </summary>
    void OnSelect(int id)
    {
        UnSelectTab(id);
    }

    /// <summary>
    /// Every item whose Id differs from id is deselected and has its unselect tween played; the
    /// item with that id is left untouched. The tweens are played here directly because setting
    /// IsSelect to false does nothing for an item that was already unselected.
    /// </summary>
    void UnSelectTab(int id)
    {
        for (int i = 0; i < _archiveItemList.Count; i++)
        {
            ArchiveItem tabItem = _archiveItemList[i];
            if (tabItem.Id != id)
            {
                tabItem.IsSelect = false;

                tabItem.selectTween.Play(false);
                tabItem.unselectTween.Play(true);
            }
        }
    }
    #endregion

    #region 更新
    // 更新数据显示
    void OnUpdateItem(GameObject go, int wrapIndex, int realIndex)
    {
        // realIndex indexes the archive list for the current tab pair and wrapIndex the pooled
        // item, so pooled item wrapIndex is rebound to that archive's id. For example, scrolling
        // to real index 7 might reuse wrapIndex 2.
        List<ArchiveInfo> archiveInfoList = Singleton<GameManager>.Instance.ArchiveMgr.GetMainArchiveInfoList(_curMainArchiveTab, _curSubTab);
        
        _archiveItemList[wrapIndex].UpdateArchive(archiveInfoList[realIndex].ArchiveId);
    }

    //更新档案头像列表
    void UpdateArchiveListInfo(List<ArchiveInfo> archiveInfoList, int subTab)
    {//刷新item列表

        // If the item count is unchanged, the list is forced to refresh with the new data;
        // otherwise the new MaxIndex is set. For example, 5 archives give MaxIndex 4, and an empty
        // list gives -1.
        var tabCount = archiveInfoList.Count;
        if (wrapArchiveList.MaxIndex == tabCount - 1)
        {
            wrapArchiveList.ForceUpdateItemList();
        }
        else
        {
            wrapArchiveList.MaxIndex = tabCount - 1;
        }

        // Scrolls back to the start before the default item is chosen.
        scrollView.ResetPosition();

        int totalLength = tabCount;

        if (totalLength > 0)
        {
            ArchiveItem selectItem = null;
            // With two or more archives the second pooled item becomes the default, otherwise the
            // first. For example, 5 archives select _archiveItemList[1]. Its Id is whatever
            // OnUpdateItem last bound to that pooled item.
            if (tabCount >= 2)
            {
                 selectItem = _archiveItemList[1];
                // Set before UpdateArchive so its id check passes for the default.
                _curArchiveItem = selectItem.Id;
            }
            else
            {
                 selectItem = _archiveItemList[0];
                _curArchiveItem = selectItem.Id;
            }

            
            UpdateArchive(selectItem.Id);
            // Then centers the default without animation and clears every other item's selection.
            archiveCenterController.CenterOn(selectItem.transform, false);
            UnSelectTab(selectItem.Id);
        }
    }

    /// <summary>
    /// Rebuilds _archiveItemList from the wrap content's pooled children and subscribes OnSelect on
    /// each child, so the list order follows ItemList.
    /// </summary>
    void OnInitItemList()
    {
        _archiveItemList.Clear();
        List<Transform> itemList = wrapArchiveList.ItemList;

        for (int i = 0; i < itemList.Count; i++)
        {
            Transform item = itemList[i];
            ArchiveItem archiveItem = item.GetComponent<ArchiveItem>();
            archiveItem.SelectEvent += OnSelect;
            _archiveItemList.Add(archiveItem);
        }
    }

    /// <summary>
    /// Appends a child created later, keeping _archiveItemList parallel to ItemList.
    /// </summary>
    void OnAddItem(Transform item)
    {
        ArchiveItem archiveItem = item.GetComponent<ArchiveItem>();
        archiveItem.SelectEvent += OnSelect;
        _archiveItemList.Add(archiveItem);
    }



    // 道具排序
    int SortArchiveItem(ArchiveItem a, ArchiveItem b)
    {
        // Ascending by Id. Equal ids return 1, so the method never returns 0.
        return (a.Id < b.Id) ? -1 : 1;
    }
    

    /// <summary>
    /// Called by ArchivePanel when a sub-tab is chosen. It stores the tab pair that OnUpdateItem
    /// relies on, sorts the list in place with ArchiveMgr.SortArchive and refreshes. A null list
    /// leaves the view as it was.
    /// </summary>
    public void Init(MainArchiveTab mainArchiveTab, int subTab)
    {
        _curMainArchiveTab = mainArchiveTab;
         _curSubTab = subTab;

        GameManager gm = Singleton<GameManager>.Instance;

        // 获取物品列表
        List<ArchiveInfo> archiveInfoList = gm.ArchiveMgr.GetMainArchiveInfoList(_curMainArchiveTab, _curSubTab);

        if (archiveInfoList != null)
        {
            // 排序
            archiveInfoList.Sort(ArchiveMgr.SortArchive);
            UpdateArchiveListInfo(archiveInfoList, _curSubTab);
        }
    }
    //从ArchivePanel中获取点击头像时所需信息
    void OnLookPic()
    {
        // Opens the single-archive preview only when the current archive exists and is Active; any
        // other state returns with nothing opened.
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        ArchiveInfo selectArchiveInfo = archiveMgr.GetArchiveInfo(_curArchiveItem);

        if (selectArchiveInfo == null || selectArchiveInfo.ArchiveState != (int)ArchiveStatus.Active)
        {
            return;
        }

        // The popup is opened first and then filled with the current id.
        singleArchivePanelOpenClose.Open();
        singleArchivePanel.UpdatePreview(_curArchiveItem);
    }

    /// <summary>
    /// 更新选中头像信息
    /// </summary>
    /// <param name="id"></param>
    public void UpdateArchive(int id)
    {
        // Ids other than the current selection are ignored, so change notifications about other
        // archives leave the detail view alone. Callers that switch the selection set
        // CurArchiveItem first. A missing runtime info or config also returns with the view
        // unchanged.
        if (_curArchiveItem == id)
        {
            ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
            ArchiveInfo selectArchiveInfo = archiveMgr.GetArchiveInfo(id);

            if (selectArchiveInfo == null)
            {
                return;
            }

            ArchiveConfig config = ArchiveMgr.GetArchiveConfig(id);
            if (config == null)
            {
                return;
            }

            ArchiveStatus archiveStatus = (ArchiveStatus)selectArchiveInfo.ArchiveState;
            // State and condition type are stored as ints and cast to enums. The item icon shows
            // only for an ItemEnough condition that is not yet active.
            ArchiveConditionType archiveConditionType = (ArchiveConditionType)selectArchiveInfo.ConditionType;
            //道具激活类档案
            itemObject.SetActive(archiveConditionType == ArchiveConditionType.ItemEnough && archiveStatus != ArchiveStatus.Active);
            // The condition text is hidden once the archive is active; otherwise it is rebuilt on
            // every call.
            if (archiveStatus == ArchiveStatus.Active)
            {
                activeCondition.gameObject.SetActive(false);
            }
            else
            {
                // 设置激活条件描述
                activeCondition.gameObject.SetActive(true);
                SetArchiveCondition(selectArchiveInfo, config, archiveStatus, archiveConditionType);
            }

            if (archiveStatus != ArchiveStatus.Active)
            {
                // Locked archives render with a black tint and active ones with white.
                _uiTexture.color = Color.black;
            }
            else
            {
                _uiTexture.color = Color.white;
            }

            //活动类的单独开一个界面 建立档案数据结构
            if (selectArchiveInfo.TabId == (int)MainArchiveTab.Activity)
            {
                // On the Activity tab the portrait stays hidden until the archive is active, the
                // unActive object shows in its place, and the holder is scaled to 0.7 by 0.6. On
                // other tabs the portrait always shows at scale 1.
                activityImg.gameObject.SetActive(archiveStatus == ArchiveStatus.Active);
                unActive.SetActive(!(archiveStatus == ArchiveStatus.Active));
                activityImgScroe.localScale = new Vector3(0.7f, 0.6f, 1);
                

            }
            else
            {
                unActive.SetActive(false);
                activityImg.gameObject.SetActive(true);
                activityImgScroe.transform.localScale = new Vector3(1, 1, 1);
            }

            // 设置设置立绘
            activityImg.SetPortraitByArchiveId(_curArchiveItem);

            // 设置名字
            archiveNameLable.text = LanUtil.GetLanStr(config.NameID);

            // 设置按钮状态
            SetStatusText(archiveStatus);
            // The button is always shown. Its label comes from SetStatusText, and what a click
            // does depends on the result in OnChangeStatus.
            statusButton.gameObject.SetActive(true);

            // 更新显示Item
            UpdateArchiveItem(id);
        }
    }


    /// <summary>
    /// Builds the activation condition text for a non-active archive from one localized format
    /// string per condition type. The branches within a case differ only in the color tag passed
    /// in. A condition type not listed leaves the previous text in place.
    /// </summary>
    void SetArchiveCondition(ArchiveInfo archiveInfo, ArchiveConfig config, ArchiveStatus archiveStatue, ArchiveConditionType archiveConditionType)
    {
        //由预览图标识来指明角色
        int charName = 0;
        // The character name id comes from the character config found by HeadID. When no such
        // config exists, HeadID itself is used as the language id.
        CharacterConfig character = Singleton<ConfigManager>.Instance.Character.FindConfigById(config.HeadID);
        if (character != null)
        {
            charName = character.Name;
        }
        else
        {
            charName = config.HeadID;
        }

        //名产活动
        if (archiveInfo.TabId == (int)MainArchiveTab.Activity)
        {
            // Activity-tab archives look up ActiveCondition.count as the character id instead,
            // with the same fallback to the raw value.
            CharacterConfig character2 = Singleton<ConfigManager>.Instance.Character.FindConfigById(config.ActiveCondition.count);
            if (character2 != null)
            {
                charName = character2.Name;
            }
            else
            {
                charName = config.ActiveCondition.count;
            }
        }

        //根据活动条件，返回条件显示内容
        switch (archiveConditionType)
        {
            // 养成等级
            case ArchiveConditionType.CharacterStage:
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101652), LanUtil.GetLanStr(charName), RED, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101652), LanUtil.GetLanStr(charName), GREEN, config.ActiveCondition.progress);
                }
                break;
            // 关卡等级
            case ArchiveConditionType.ClearanceLevel:
                // Only the last decimal digit of progress matters here: it picks which of two
                // language strings is appended. For example, progress 21 ends in "1" and gives
                // 3806, while 22 gives 3807.
                int DS = config.ActiveCondition.progress;//通关难度
                string s = DS.ToString().Substring(DS.ToString().Length - 1, 1);
                int g = 0;
                if (s == "1")
                    g = 3806;
                else
                    g = 3807;
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    // The appended string carries its own color tag and is closed with NGUI's [-].
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101655), RED, config.ActiveCondition.count, config.ActiveCondition.isActive) + RED + LanUtil.GetLanStr(g) + "[-]";
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101655), GREEN, config.ActiveCondition.count, config.ActiveCondition.isActive) + GREEN + LanUtil.GetLanStr(g) + "[-]";
                }
                break;
            // 连续登陆天数
            case ArchiveConditionType.ContinuousLogin:
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    // Shows the player's current progress from ArchiveInfo against the required
                    // count from config, for example 3 of 7.
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101657), RED, archiveInfo.Progress, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101657), GREEN, archiveInfo.Progress, config.ActiveCondition.progress);
                }
                break;
            case ArchiveConditionType.ItemEnough:
                int itemCount = 0;
                // An item with no ItemInfo counts as zero owned.
                ItemInfo itemInfo = Singleton<GameManager>.Instance.ItemMgr.GetItemInfo(archiveInfo.SpecialConditionId);
                if (itemInfo == null)
                {
                    itemCount = 0;
                }
                else
                {
                    itemCount = itemInfo.ItemCount;
                }
                // The item config is read without a null check, so SpecialConditionId must name a
                // configured item.
                int itemNameId = Singleton<ConfigManager>.Instance.Item.GetConfigById(archiveInfo.SpecialConditionId).ItemName;
                //档案的显示头像是物品的头像，而不是预览图的头像
                itemIconInfo.SetItem(archiveInfo.SpecialConditionId);
                // The icon border is hidden after SetItem has filled in the icon.
                itemIconInfo.imgBorder.gameObject.SetActive(false);
                string itemName = LanUtil.GetLanStr(itemNameId);
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101653), itemName, RED, itemCount, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101653), itemName, GREEN, itemCount, config.ActiveCondition.progress);
                }
                break;
            // 玩家等级
            case ArchiveConditionType.PlayerLevel:
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101656), RED, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101656), GREEN, config.ActiveCondition.progress);
                }
                break;
            // 达成成就
            case ArchiveConditionType.ReachAchievement:
                int archiveNameId = 0;

                // For this condition, progress holds an achievement config id, and that config's
                // Name supplies the displayed name.
                AchievementConfig curArchiveAchieveConfig = Singleton<ConfigManager>.Instance.AchievementConfig.GetConfigById(config.ActiveCondition.progress);
                if (curArchiveAchieveConfig != null)
                {
                    archiveNameId = curArchiveAchieveConfig.Name;
                }
                string archiveName = LanUtil.GetLanStr(archiveNameId);
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101654), RED, archiveName);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101654), GREEN, archiveName);
                }
                break;
            // VIP等级
            case ArchiveConditionType.VipLevel:
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101658), RED, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101658), GREEN, config.ActiveCondition.progress);
                }
                break;
            // 稀有度
            case ArchiveConditionType.PlayerStar:
                if (archiveStatue == ArchiveStatus.NotActivate)
                {
                    // Uses the character name resolved at the top, as CharacterStage does.
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101659),LanUtil.GetLanStr(charName), RED, config.ActiveCondition.progress);
                }
                else
                {
                    activeCondition.text = string.Format(LanUtil.GetLanStr(101659), LanUtil.GetLanStr(charName), GREEN, config.ActiveCondition.progress);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the button label for each of the three statuses; any other value leaves the label
    /// unchanged.
    /// </summary>
    void SetStatusText(ArchiveStatus archiveStatus)
    {
        // 设置按钮状态
        switch (archiveStatus)
        {
            case ArchiveStatus.Active:
                labstatus.text = LanUtil.GetLanStr(101660);
                break;
            case ArchiveStatus.CanActivate:
                labstatus.text = LanUtil.GetLanStr(101649);
                break;
            case ArchiveStatus.NotActivate:
                labstatus.text = LanUtil.GetLanStr(101650);
                break;
        }
    }


    /// <summary>
    /// 点击按钮激活档案
    /// </summary>
    void OnChangeStatus()
    {
        // Sends an activation request for the current archive. When the manager answers
        // AlreadyActive, the click opens the preview instead. Any other result does nothing here.
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        ActiveResult result = archiveMgr.ReqChangeArchiveState(_curArchiveItem);
        if (result == ActiveResult.AlreadyActive)
        {
            OnLookPic();
        }
    }

    /// <summary>
    /// 一键激活档案
    /// </summary>
    void OnOneKeyActive()
    {
        // Sends the one-key activation request through ArchiveMgr; no result changes this panel
        // directly.
        ArchiveMgr archiveMgr = Singleton<GameManager>.Instance.ArchiveMgr;
        ActiveResult result = archiveMgr.ReqOneKeyActiveArchive();
        if (result == ActiveResult.Success)
        {
            return;
        }

    }

    /// <summary>
    /// 更新指定档案的状态和显示
    /// </summary>
    /// <param name="id">档案id</param>
    public void UpdateArchiveItem(int id)
    {
        // archiveInfo is dereferenced without a null check, so id must be known to the manager.
        // Only the first pooled item bound to that archive is redrawn, and an archive with no
        // pooled item is skipped.
        ArchiveInfo archiveInfo = Singleton<GameManager>.Instance.ArchiveMgr.GetArchiveInfo(id);

        for (int i = 0; i < _archiveItemList.Count; i++)
        {
            if (_archiveItemList[i].Id == archiveInfo.ArchiveId)
            {
                _archiveItemList[i].UpdateArchive(id);
                break;
            }
        }
    }
    #endregion
}
