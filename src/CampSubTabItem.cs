using UnityEngine;

/// <summary>
/// One sub tab of the event panel, for one sub group of an event. Setting IsSelect to true raises
/// SelectEvent, also when the tab was already selected.
/// </summary>
public class CampSubTabItem : MonoBehaviour
{
    public UIButton btn;
    public UILabel labName;
    public GameObject selectObj;
    public GameObject redPoint;

    public event Callback<CampSubTabItem> SelectEvent;

    private int _mainGroup;
    private int _subGroup;
    private CampSubPanelType _panelType;
    private bool _isExtend;
    private bool _isSelect;

    void Awake()
    {
        if (btn == null || labName == null || selectObj == null || redPoint == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampSubTabItem component not bind!");
            }
        }
        EventDelegate.Add(btn.onClick, OnClickBtn);
    }

    public int MainGroup
    {
        get { return _mainGroup; }
    }

    public int SubGroup
    {
        get { return _subGroup; }
    }

    public CampSubPanelType PanelType
    {
        get { return _panelType; }
    }

    public bool IsSelect
    {
        get { return _isSelect; }
        set
        {
            _isSelect = value;
            selectObj.SetActive(value);
            if (value && SelectEvent != null)
            {
                SelectEvent(this);
            }
        }
    }

    /// <summary>
    /// A CampVoExtend is an entry of CampSpecialMgr's events, any other of CampMgr's.
    /// </summary>
    public void Init(CampVo campVo)
    {
        _mainGroup = campVo.MainGroup;
        _subGroup = campVo.SubGroup;
        _panelType = campVo.SubPanelType;
        _isExtend = campVo is CampVoExtend;
        labName.text = campVo.Name;
        UpdateRewardStatus();
    }

    /// <summary>
    /// The red point shows while any entry of the sub group has a reward to take.
    /// </summary>
    public void UpdateRewardStatus()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        bool canGetReward = false;
        if (_isExtend)
        {
            MainCampExtend mainCamp = gameMgr.CampSpecialMgr.GetMainCampByType((CampTypeExtend)_mainGroup);
            canGetReward = mainCamp != null && mainCamp.CanGetReward(_subGroup);
        }
        else
        {
            MainCamp mainCamp = gameMgr.CampMgr.GetMainCampByType((CampType)_mainGroup);
            canGetReward = mainCamp != null && mainCamp.CanGetReward(_subGroup);
        }
        redPoint.SetActive(canGetReward);
    }

    private void OnClickBtn()
    {
        IsSelect = true;
    }
}
