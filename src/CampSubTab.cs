using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sub tab strip of the event panel: one tab per sub group of the selected event. Pooled tabs come
/// from children of gridTab, the first one is the clone template.
/// </summary>
public class CampSubTab : MonoBehaviour
{
    public UIGrid gridTab;

    private CampSubTabItem _defaultTab;
    private List<CampSubTabItem> _tabList;
    private int _itemCount;
    private int _curMainGroup;
    private int _curSubGroup;

    /// <summary>
    /// (main group, sub group, sub panel type)
    /// </summary>
    public event Callback<int, int, CampSubPanelType> SelectEvent;

    void Awake()
    {
        if (gridTab == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampSubTab component not bind! ");
            }
        }

        _tabList = new List<CampSubTabItem>();
        gridTab.GetComponentsInChildren<CampSubTabItem>(_tabList);
        for (int i = 0; i < _tabList.Count; ++i)
        {
            _tabList[i].SelectEvent += OnSelect;
            _tabList[i].gameObject.SetActive(false);
        }
        _defaultTab = _tabList[0];
    }

    void OnDestroy()
    {
        for (int i = 0; i < _tabList.Count; ++i)
        {
            _tabList[i].SelectEvent -= OnSelect;
        }
    }

    /// <summary>
    /// Shows the sub groups of the event and selects one: the current sub group when the same event
    /// is shown again without reset, else the first. The selection is always raised, so the panel
    /// refreshes its sub panel.
    /// </summary>
    public void Init(int mainGroup, bool isResetSubTab)
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        _itemCount = 0;
        MainCamp mainCamp = gameMgr.CampMgr.GetMainCampByType((CampType)mainGroup);
        if (mainCamp != null)
        {
            List<CampVo> subTabs = mainCamp.SubTabInfoList;
            for (int i = 0; i < subTabs.Count; ++i)
            {
                GetTab(_itemCount++).Init(subTabs[i]);
            }
        }
        else
        {
            MainCampExtend mainCampExtend = gameMgr.CampSpecialMgr.GetMainCampByType((CampTypeExtend)mainGroup);
            if (mainCampExtend != null)
            {
                List<CampVoExtend> subTabs = mainCampExtend.SubTabInfoExtendList;
                for (int i = 0; i < subTabs.Count; ++i)
                {
                    GetTab(_itemCount++).Init(subTabs[i]);
                }
            }
        }
        for (int i = _itemCount; i < _tabList.Count; ++i)
        {
            _tabList[i].gameObject.SetActive(false);
        }
        gridTab.Reposition();

        if (_itemCount == 0)
        {
            return;
        }
        int index = 0;
        if (!isResetSubTab && mainGroup == _curMainGroup)
        {
            index = Mathf.Max(0, GetTabIndex(_curSubGroup));
        }
        _tabList[index].IsSelect = true;
    }

    public void UpdateRewardState()
    {
        for (int i = 0; i < _itemCount; ++i)
        {
            _tabList[i].UpdateRewardStatus();
        }
    }

    private void OnSelect(CampSubTabItem item)
    {
        _curMainGroup = item.MainGroup;
        _curSubGroup = item.SubGroup;
        for (int i = 0; i < _tabList.Count; ++i)
        {
            if (_tabList[i] != item && _tabList[i].IsSelect)
            {
                _tabList[i].IsSelect = false;
            }
        }
        if (SelectEvent != null)
        {
            SelectEvent(_curMainGroup, _curSubGroup, item.PanelType);
        }
    }

    /// <summary>
    /// -1 when no shown tab has the sub group.
    /// </summary>
    private int GetTabIndex(int subGroup)
    {
        for (int i = 0; i < _itemCount; ++i)
        {
            if (_tabList[i].SubGroup == subGroup)
            {
                return i;
            }
        }
        return -1;
    }

    private CampSubTabItem GetTab(int index)
    {
        CampSubTabItem item = null;
        if (index < _tabList.Count)
        {
            item = _tabList[index];
        }
        else
        {
            var place = _defaultTab.transform;
            item = GameObject.Instantiate(_defaultTab, place.position, place.rotation) as CampSubTabItem;
            item.transform.parent = place.parent;
            item.transform.localScale = place.localScale;
            item.SelectEvent += OnSelect;
            _tabList.Add(item);
        }
        item.gameObject.SetActive(true);
        return item;
    }
}
