/*
 * Base for the title sub panels. Subclasses override Init, UpdateInfo and SubPanelType, and must
 * set _openClosePanel, which OpenPanel and ClosePanel forward to.
 */
using UnityEngine;

public class TitleBasePanel : MonoBehaviour
{
    protected OpenClosePanel _openClosePanel;
    protected TitleMainGroup _mainGroup;
    protected int _subGroup;
    protected TitlePanelType _entranceType;
    public virtual void Init(TitleMainGroup mainGroup, int subGroup)
    {

    }
    public virtual void Init(TitleMainGroup mainGroup, int subGroup, TitlePanelType entranceType)
    {
           
    }
    public virtual void UpdateInfo(int id)
    {
        
    }

    /// <summary>
    /// None unless a subclass overrides it.
    /// </summary>
    public virtual TitlePanelType SubPanelType
    {
        get { return TitlePanelType.None; }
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
