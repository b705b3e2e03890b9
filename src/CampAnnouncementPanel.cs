/*
 * Fills an announcement sub-panel with the name, description, time range and link buttons of the
 * first campaign entry in a main and sub group. Init reads the entry list from the camp manager,
 * and the list must hold at least one entry because index 0 is read without a check.
 */
using UnityEngine;
using System.Collections.Generic;

public class CampAnnouncementPanel : CampBasePanel {

    public UILabel labelName;
    public UILabel labelTime;
    public UILabel labelDes;

    public CampLinkGroup linkGroup;

    void Awake() {
        if (labelName == null || labelDes == null || labelTime == null || linkGroup == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CampAnnouncementPanel component not bind!");
            }
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
    }

    public override CampSubPanelType SubPanelType
    {
        get { return CampSubPanelType.Announcement; }
    }

    public override void Init(int mainGroup, int subGroup)
    {
        List<CampVo> list = GameManager.Instance.CampMgr.GetCampVoList(mainGroup, subGroup);
        CampVo campVo = list[0];

        labelName.text = campVo.Name;
        labelDes.text = campVo.Describe;

        // A StartTime of 0 is treated as having no time window, so a fixed text fills the format
        // instead of the start and end times.
        if (campVo.StartTime == 0)
        {
            labelTime.text = string.Format(LanUtil.GetLanStr(129506), LanUtil.GetLanStr(129502));
        }
        else
        {
            string startTime = campVo.StartTime.GetTimeFormat1();
            string overTime = campVo.OverTime.GetTimeFormat1();

            labelTime.text = string.Format(LanUtil.GetLanStr(129503), startTime, overTime);
        }

        if (linkGroup != null)
        {
            linkGroup.Init(campVo.TargetSystem);
        }

    }

    public override void UpdateInfo(CampVo info)
    {
    }
}
