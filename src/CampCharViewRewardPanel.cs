/*
 * Shows one recharge gift entry from the special camp manager in a single item view, together with
 * a countdown for its main campaign. Init passes the first entry of the group to campVoItem and
 * fixes the entrance type. The manager's TickEvent then calls SetLeftTime, which updates the label
 * only while the panel is open, and OnDestroy removes that handler.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampCharViewRewardPanel : CampBasePanel {

    public CampBaseItem campVoItem;
    public UILabel leftTimeLab;
    
    void Awake()
    {
        if (campVoItem == null || leftTimeLab == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampCharViewRewardPanel component not bind!");
            }
        }  
        _openClosePanel = GetComponent<OpenClosePanel>();

        var mgr = GameManager.Instance.CampSpecialMgr;
        mgr.TickEvent += SetLeftTime;
    }

    private void OnDestroy()
    {
        GameManager gameMgr = GameManager.Instance;
        if (gameMgr != null)
        {
            gameMgr.CampSpecialMgr.TickEvent -= SetLeftTime;
        }
    }

    public override CampSubPanelType SubPanelType
    {
        get { return CampSubPanelType.CharViewReward; }
    }

    public override void Init(int mainGroup, int subGroup)
    {
        List<CampVoExtend> list = GameManager.Instance.CampSpecialMgr.GetCampVoList(mainGroup, subGroup);
        CampVoExtend campVo = list[0];

        campVoItem.Init(campVo);


        // SetLeftTime looks up the main campaign by this entrance type, so ticks that arrive
        // before Init search with the field's default value.
        _entranceType = CampEntranceType.rechargeBigGift;
    }

    public override void UpdateInfo(CampVoExtend campVo)
    {
        campVoItem.UpdateInfo(campVo);
    }

    void SetLeftTime()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }
        var mainCamp = GameManager.Instance.CampSpecialMgr.FindMainCampByEntranceType(_entranceType);
        if (mainCamp == null)
        {
            return;
        }
        string leftTime = StringBuilderExtension.TimeToString4(0);
        // A remaining time of zero is still rendered through TimeToString4(0) rather than leaving
        // the label blank.
        if (mainCamp.OverTimeLeft != 0)
        {
            leftTime = StringBuilderExtension.TimeToString4(mainCamp.OverTimeLeft);
        }
        leftTimeLab.text =  leftTime;
    }
}
