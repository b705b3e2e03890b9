/*
 * Lets the player type an exchange code and submit it, then shows a one-button alert for the
 * result that the camp manager reports back. Awake wires the open-start event, the manager's
 * result event and both buttons. Each opening clears the input, OK sends a non-empty code, and
 * Cancel closes the panel. OnDestroy unhooks the two events.
 */
using UnityEngine;

[RequireComponent(typeof(OpenClosePanel))]
public class ActivityCDKeyPanel: MonoBehaviour {

    public UIInput cdKeyLab;
    public UIButton okBtn;
    public UIButton cancelBtn;

    private OpenClosePanel _selfOpenClose;

    /// <summary>
    /// If any of the three widgets is unbound, nothing is wired, so _selfOpenClose stays null and
    /// OnDestroy skips unhooking it.
    /// </summary>
    void Awake()
    {
        if (cdKeyLab == null || okBtn == null || cancelBtn == null )
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("ActivityOverPanel bind error");
            }
            return;
        }
        var gameMgr = GameManager.Instance;
        _selfOpenClose = GetComponent<OpenClosePanel>();
        _selfOpenClose.OnOpenStartEvent += OnOpenStart;

        gameMgr.CampMgr.OnExchangeCodeRewardEvent += OnExchangeCodeRewardEvent;

        EventDelegate.Add(okBtn.onClick, OnSendCDKey);
        EventDelegate.Add(cancelBtn.onClick, OnCancel);
    }

    private void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.CampMgr.OnExchangeCodeRewardEvent -= OnExchangeCodeRewardEvent;
        }
        
        if (_selfOpenClose != null)
        {
            _selfOpenClose.OnOpenStartEvent -= OnOpenStart;
        }
    }

    private void OnOpenStart(object param)
    {
        UpdateSetting();
    }

    void UpdateSetting()
    {
        // Clearing and deselecting on every open keeps a code typed earlier from being sent again.
        cdKeyLab.value = string.Empty;
        cdKeyLab.isSelected = false;
    }

    void OnSendCDKey()
    {
        // Empty input sends no request, so no result alert can follow.
        if( string.IsNullOrEmpty(cdKeyLab.value)) {
            return;        
        }
        GameManager.Instance.CampMgr.ReqExchangeCodeReward(cdKeyLab.value);
    }

    void OnCancel(){
        _selfOpenClose.Close();
    }

    private enum CodeResultType
    {
        Success, // 成功
        CodeNotExist, // 兑换码不存在
        RewardHasGot, // 已领取兑换奖励
        CodeCannotUse, // 该码领取条件不满足
        CodeHasUsed, // 兑换码已被领取
        CodeHasExpired,// 兑换码已经过期
    }

    private void OnExchangeCodeRewardEvent(int result)
    {
        // The result int maps onto CodeResultType by position, e.g. 2 is RewardHasGot; a value
        // outside 0 to 5 matches no case, and the alert opens with an empty string.
        var ct = (CodeResultType)result;
        string Alert = string.Empty;
        switch (ct)
        {
            case CodeResultType.Success: Alert=LanUtil.GetLanStr(101200); break;
            case CodeResultType.CodeNotExist: Alert=LanUtil.GetLanStr(101201); break;
            case CodeResultType.RewardHasGot: Alert=LanUtil.GetLanStr(101202); break;
            case CodeResultType.CodeCannotUse: Alert=LanUtil.GetLanStr(101203); break;
            case CodeResultType.CodeHasUsed: Alert=LanUtil.GetLanStr(101204); break;
            case CodeResultType.CodeHasExpired: Alert=LanUtil.GetLanStr(101205); break;
        }
        AlertMgr.Instance.OpenYesPanel(Alert, null);
    }
}
