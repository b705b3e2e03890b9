/*
 * Shows one alert dialog at a time and routes the player's button choice back to the caller. Every
 * public opener funnels into OpenAlertPanel, which closes any alert already open, stores the type,
 * text, button labels and callback in fields, and then opens the alert panel. ExecuteCallback
 * later consumes the stored callback exactly once. The recharge and exchange helpers use this
 * flow: a yes/no prompt whose "yes" opens a purchase panel, or a simple tip if that panel is not
 * available.
 */
using System.Collections.Generic;

public class AlertMgr : Singleton<AlertMgr>
{
    private AlertType _alertPanelType;
    public AlertType AlertPanelType { get { return _alertPanelType; } }

    private string _alertTips;
    public string AlertTips { get { return _alertTips; } }

    private string _alertYesBtnText = null;
    public string AlertYesBtnText { get { return _alertYesBtnText; } }

    private string _alertNoBtnText = null;
    public string AlertNoBtnText { get { return _alertNoBtnText; } }

    private bool _cancelAsNo = false;
    private Callback<bool> _callbackFunc = null;

    // 选择是否框
    public void OpenYesOrNoPanel(string tips, List<RewardItem> needItems, Callback<bool> callback = null, string btnYesText = null, string btnNoText = null, bool blankValid = true)
    {
        OpenAlertPanel(AlertType.ItemsYesOrNoMessage, callback, tips, btnYesText, btnNoText, blankValid, needItems);
    }

    // 选择是否框
    public void OpenYesOrNoPanel(string tips, Callback<bool> callback = null, string btnYesText = null, string btnNoText = null, bool blankValid = true)
    {
        OpenAlertPanel(AlertType.YesOrNoMessage, callback, tips, btnYesText, btnNoText, blankValid);
    }

    // 一个确认按钮框
    public void OpenYesPanel(string tips, Callback<bool> callback, string btnYesText = null)
    {
        OpenAlertPanel(AlertType.YesMessage, callback, tips, btnYesText, null, true);
    }

    // 一个确认按钮框
    public void OpenYesPanel(string tips, string btnYesText = null)
    {
        OpenAlertPanel(AlertType.YesMessage, null, tips, btnYesText, null, true);
    }

    // 无按钮小提示条
    public void OpenSimpleTips(string tips, string btnText = null)
    {
        OpenAlertPanel(AlertType.SimpleMessage, null, tips, btnText, null, true);
    }

    public void OpenAlertPanel(AlertType type, Callback<bool> callback, string tips, string btnYesText, string btnNoText, bool cancelAsNo, List<RewardItem> needItems = null)
    {
        // A missing yes label falls back to localized string 2109; a missing no label stays null.
        if (btnYesText == null)
        {
            btnYesText = LanUtil.GetLanStr(2109);
        }

        //其他的alert界面关闭
        UIManager uiMgr = Singleton<UIManager>.Instance;
        if (uiMgr.IsPanelOpend(PanelType.AlertMessage))
        {
            uiMgr.ClosePanel(PanelType.AlertMessage, true);
        }

        // The fields are set after any previous alert is closed, so the new alert's state replaces
        // the old one; only one callback is ever pending.
        _alertPanelType = type;
        _alertTips = tips;
        _alertYesBtnText = btnYesText;
        _alertNoBtnText = btnNoText;
        _cancelAsNo = cancelAsNo;
        _callbackFunc = callback;

        uiMgr.OpenPanel(PanelType.AlertMessage, false, needItems, null);
    }

    /// <summary>
    /// 回调
    /// </summary>
    /// <param name="type">确定/取消</param>
    public void ExecuteCallback(AlertClickType type)
    {
        // The stored callback is cleared before it is invoked, so a callback that opens another
        // alert keeps that new alert's callback. The callback receives true only for the click
        // type whose value is 0. When cancelAsNo is false, a Cancel click drops the callback
        // without calling it.
        if (_callbackFunc != null)
        {
            if (!_cancelAsNo && type == AlertClickType.Cancel)
            {
                _callbackFunc = null;
            }
            else
            {
                Callback<bool> callbackFunc = _callbackFunc;
                _callbackFunc = null;
                callbackFunc(type == 0 ? true : false);
            }
        }
    }

    // 提示魂不足
    public void NoticeRechargeSoul()
    {
        // Choosing yes opens the recharge panel with commodity 0 through OpenRechargeSoulCallBack.
        OpenYesOrNoPanel(LanUtil.GetLanStr(2103), new Callback<bool>(OpenRechargeSoulCallBack), LanUtil.GetLanStr(2104));
    }

    public void NoticeRechargeSoulExtend(int languageId)
    {
        OpenYesOrNoPanel(LanUtil.GetLanStr(languageId), new Callback<bool>(OpenRechargeSoulCallBack));
    }

    private void OpenRechargeSoulCallBack(bool yesOrNo)
    {
        if (yesOrNo)
        {
            OpenRechargeSoul(0);
        }
    }
    /// <summary>
    /// Returns the result of OpenPanel when RechargeMgr is open; otherwise it shows tip 2111 and
    /// returns false.
    /// </summary>
    public bool OpenRechargeSoul(int commodityId = 0, bool isCamp = false)
    {
        // 充值魂页面
        bool result = true;
        if (Singleton<GameManager>.Instance.RechargeMgr.IsOpen)
        {
            Recharge recharge = new Recharge();
            recharge.CommodityId = commodityId;
            recharge.IsCamp = isCamp;

            result = Singleton<UIManager>.Instance.OpenPanel(PanelType.ReChargeSoulPanel, false, recharge, null);           
        }
        else
        {
            result = false;
            this.OpenSimpleTips(LanUtil.GetLanStr(2111));
        }
        return result;
    }

    public void NoticeExchangeGold()
    {
        OpenYesOrNoPanel(LanUtil.GetLanStr(2101), new Callback<bool>(OnExchangeGold), LanUtil.GetLanStr(2102));
    }

    private void OnExchangeGold(bool yesOrNo)
    {
        if (yesOrNo)
        {
            OpenExchangePanel(ExchangeType.ExchangeGold);
        }
    }

    // 体力
    public void NoticeExchangeHealth()
    {
        OpenYesOrNoPanel(LanUtil.GetLanStr(2107), new Callback<bool>(OnExchangeHealth), LanUtil.GetLanStr(2108));
    }

    private void OnExchangeHealth(bool yesOrNo)
    {
        if (yesOrNo)
        {
            OpenExchangePanel(ExchangeType.ExchangePower);
        }
    }

    /// <summary>
    /// Opens the exchange panel only if ExchangeMgr's level requirement is met; otherwise it shows
    /// tip 2318 and returns false.
    /// </summary>
    public bool OpenExchangePanel(ExchangeType type)
    {
        bool result = true;
        if (ExchangeMgr.IsMeetRequiredLevel())
        {
            result = Singleton<UIManager>.Instance.OpenPanel(PanelType.ExchangePanel, false, type, null);
        }
        else
        {
            result = false;
            this.OpenSimpleTips(LanUtil.GetLanStr(2318));
        }
        return result;
    }
}
