/*
 * Base for campaign sub-panels. Subclasses override the Init and UpdateInfo overloads,
 * FindCampItem and SubPanelType, whose defaults do nothing, return null or return None. Opening
 * and closing go through _openClosePanel, which each subclass must assign before OpenPanel or
 * ClosePanel is called.
 */
using UnityEngine;

public class CampBasePanel : MonoBehaviour {

    protected OpenClosePanel _openClosePanel;

    protected int _mainGroup;
    protected int _subGroup;
    protected CampEntranceType _entranceType;

    public virtual void Init(int mainGroup, int subGroup) { }

    public virtual void Init(CampEntranceType entranceType) { }
    public virtual void UpdateInfo(CampVo info) { }
    public virtual void UpdateInfo(CampVoExtend info) { }

    public virtual CampBaseItem FindCampItem(int id)
    {
        return null;
    }

    public virtual CampSubPanelType SubPanelType
    {
        get { return CampSubPanelType.None; }
    }

    public void ClosePanel()
    {
        _openClosePanel.ClosePanel();
    }

    public void OpenPanel()
    {
        _openClosePanel.OpenPanel();
    }
}
