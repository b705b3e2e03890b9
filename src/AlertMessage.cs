using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The alert panel: shows what AlertMgr asked for. A simple tip has no buttons and closes itself
/// after simpleTipsDuration seconds; a yes box has one button, a yes/no box two, and a yes/no box
/// with items also lists the items (the open parameter).
/// </summary>
[RequireComponent(typeof(AlertItemMessage))]
public class AlertMessage : MonoBehaviour
{
    public float simpleTipsDuration = 2f;

    private AlertItemMessage _itemMessage;
    private OpenClosePanel _openClosePanel;
    private TimerEvent _closeTimer;

    void Awake()
    {
        _itemMessage = GetComponent<AlertItemMessage>();
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        _openClosePanel.OnCloseStartEvent += OnCloseStart;
    }

    void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnOpenStart;
            _openClosePanel.OnCloseStartEvent -= OnCloseStart;
        }
    }

    private void OnOpenStart(object param)
    {
        AlertMgr alertMgr = Singleton<AlertMgr>.Instance;
        List<RewardItem> needItems = param as List<RewardItem>;
        _itemMessage.UpdateItemYesOrNoPanel(alertMgr.AlertTips, alertMgr.AlertYesBtnText, alertMgr.AlertNoBtnText,
            needItems != null ? needItems : new List<RewardItem>());
        AlertType type = alertMgr.AlertPanelType;
        _itemMessage.btnItemYesChoice.gameObject.SetActive(type != AlertType.SimpleMessage);
        _itemMessage.btnItemNoChoice.gameObject.SetActive(type == AlertType.YesOrNoMessage || type == AlertType.ItemsYesOrNoMessage);
        if (type == AlertType.SimpleMessage)
        {
            _closeTimer = Singleton<TimerEventMgr>.Instance.Add(simpleTipsDuration, _openClosePanel.ClosePanel, TimeType.Unscaled);
        }
    }

    private void OnCloseStart()
    {
        if (_closeTimer != null)
        {
            _closeTimer.Cancel();
            _closeTimer = null;
        }
    }
}
