/*
 * Shows the sign-in calendar while its OpenClosePanel is open. Awake hooks the panel's open-start
 * event, the sign button and SignMgr's change event. UpdateDays runs when the panel opens and on
 * each sign-info reply, and does nothing while the panel is closed. It grows the day list from the
 * hidden template up to the row count of the sign config table, updates every day with the month
 * and the just-signed flag, and enables the button only while today is unsigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sign-in calendar of this month: one SignDayItem per day of the sign-in table, and the
/// button that signs in today.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class SignPanel : MonoBehaviour
{
    public UIGrid dayGrid;
    public SignDayItem dayTemplate;
    public UIButton signBtn;

    private OpenClosePanel _openClosePanel;
    private List<SignDayItem> _dayList = new List<SignDayItem>();

    void Awake()
    {
        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnOpenStart;
        // The template stays hidden; only its copies are shown.
        dayTemplate.gameObject.SetActive(false);
        EventDelegate.Add(signBtn.onClick, OnSign);
        Singleton<GameManager>.Instance.Sign.OnSignInfoChangeEvent += UpdateDays;
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if (gameMgr != null)
        {
            gameMgr.Sign.OnSignInfoChangeEvent -= UpdateDays;
        }
    }

    void OnOpenStart(object param)
    {
        // Opening passes false, because no sign-in has just been made.
        UpdateDays(false);
    }

    private void UpdateDays(bool isSign)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        SignMgr signMgr = Singleton<GameManager>.Instance.Sign;
        int days = Singleton<ConfigManager>.Instance.SignConfig.ConfigList.Count;
        // Items are created only when the table has more rows than before, and they are never
        // removed. With 30 rows, the first open makes 30 copies named 1 to 30, and later calls
        // reuse them.
        for (int day = 1; day <= days; day++)
        {
            if (day > _dayList.Count)
            {
                SignDayItem item = Instantiate(dayTemplate) as SignDayItem;
                item.transform.SetParent(dayGrid.transform, false);
                item.name = day.ToString();
                item.gameObject.SetActive(true);
                _dayList.Add(item);
            }
            _dayList[day - 1].UpdateData(signMgr.Month, day, isSign);
        }
        dayGrid.Reposition();
        signBtn.isEnabled = !signMgr.IsSignedToday;
    }

    private void OnSign()
    {
        Singleton<GameManager>.Instance.Sign.ReqSign();
    }
}
