/*
 * Shows one exchange row: Init binds the item to the first entry of the event's sub group, and
 * UpdateInfo pushes a changed entry into that same row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// An exchange sub tab of a CampMgr event: the row of its first entry.
/// </summary>
public class CampExchangePanel : CampBasePanel
{
    public CampBaseItem campVoItem;

    void Awake()
    {
        if (campVoItem == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampExchangePanel component not bind!");
            }
        }
        _openClosePanel = GetComponent<OpenClosePanel>();
    }

    public override CampSubPanelType SubPanelType
    {
        get { return CampSubPanelType.SingleExchange; }
    }

    public override void Init(int mainGroup, int subGroup)
    {
        // Expects at least one entry for the group, since list[0] throws on an empty list.
        List<CampVo> list = GameManager.Instance.CampMgr.GetCampVoList(mainGroup, subGroup);
        campVoItem.Init(list[0]);
    }

    public override void UpdateInfo(CampVo info)
    {
        campVoItem.UpdateInfo(info);
    }
}
