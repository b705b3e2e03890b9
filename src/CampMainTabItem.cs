using UnityEngine;

/// <summary>
/// One main tab of the event panel, for one event of CampMgr or CampSpecialMgr. Setting IsSelect
/// to true raises SelectEvent with the event's group, also when the tab was already selected.
/// </summary>
public class CampMainTabItem : MonoBehaviour
{
    public UIButton btn;
    public UILabel labName;
    public GameObject selectObj;
    public GameObject redPoint;

    public event Callback<int> SelectEvent;

    private int _mainGroup;
    private bool _isExtend;
    private bool _isSelect;

    void Awake()
    {
        if (btn == null || labName == null || selectObj == null || redPoint == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampMainTabItem component not bind!");
            }
        }
        EventDelegate.Add(btn.onClick, OnClickBtn);
    }

    public int MainGroup
    {
        get { return _mainGroup; }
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
                SelectEvent(_mainGroup);
            }
        }
    }

    /// <summary>
    /// A CampVoExtend is an entry of CampSpecialMgr's events, any other of CampMgr's.
    /// </summary>
    public void Init(CampVo campVo, int index)
    {
        _mainGroup = campVo.MainGroup;
        _isExtend = campVo is CampVoExtend;
        labName.text = campVo.Name;
        UpdateRewardStatus();
    }

    /// <summary>
    /// The red point shows while any entry of the event has a reward to take.
    /// </summary>
    public void UpdateRewardStatus()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        bool canGetReward;
        if (_isExtend)
        {
            CampSpecialMgr campSpecialMgr = gameMgr.CampSpecialMgr;
            canGetReward = campSpecialMgr.CanGetReward(campSpecialMgr.GetMainCampByType((CampTypeExtend)_mainGroup));
        }
        else
        {
            CampMgr campMgr = gameMgr.CampMgr;
            canGetReward = campMgr.CanGetReward(campMgr.GetMainCampByType((CampType)_mainGroup));
        }
        redPoint.SetActive(canGetReward);
    }

    private void OnClickBtn()
    {
        IsSelect = true;
    }
}
