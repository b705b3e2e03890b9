using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab of the title screen's sub-tab strip: a tag of achievement or festival titles, or a
/// title level of the overview, whose group 0 is the summary page. Shows the tab's name and a mark
/// while one of its titles is worn; a click selects it.
/// </summary>
public class TitleSubTabItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite selectSprite;
    public UISprite wearSprite;

    public int titleLevel;

    public event Callback<TitleMainGroup, int> SelectEvent;

    private int _groupId = -1;
    private TitleMainGroup _mainGroup = TitleMainGroup.None;
    private bool _hasWeared;
    private bool _isSelect;

    public int GroupId
    {
        get { return _groupId; }
    }

    public TitleMainGroup MainGroup
    {
        get { return _mainGroup; }
    }

    public bool HasWeared
    {
        get { return _hasWeared; }
    }

    /// <summary>
    /// Selecting a tab raises SelectEvent, which opens its page; unselecting only clears the mark.
    /// </summary>
    public bool IsSelect
    {
        get { return _isSelect; }
        set
        {
            _isSelect = value;
            selectSprite.gameObject.SetActive(value);
            if (value && SelectEvent != null)
            {
                SelectEvent(_mainGroup, _groupId);
            }
        }
    }

    /// <summary>
    /// The overview's tabs stand for title levels, so their group is the level; the others' group
    /// is the tag.
    /// </summary>
    public void Init(int group, int index, TitleMainGroup mainGroup, int titleLevel)
    {
        _mainGroup = mainGroup;
        this.titleLevel = titleLevel;
        _groupId = mainGroup == TitleMainGroup.Overview ? titleLevel : group;
        if (mainGroup == TitleMainGroup.Overview)
        {
            nameLabel.text = _groupId == 0 ? LanUtil.GetLanStr(220012) : TitleMgr.GetTitleLevel((TitleOverViewType)_groupId);
        }
        else
        {
            List<TitleInfo> list = GameManager.Instance.TitleMgr.GetTitleMain(mainGroup).titleDic[_groupId];
            nameLabel.text = LanUtil.GetLanStr(TitleMgr.GetTitleConfig(list[0].TitleId).TagName);
        }
        UpdateTitleStatus(_groupId);
    }

    public void Clear()
    {
        _groupId = -1;
        _mainGroup = TitleMainGroup.None;
        _hasWeared = false;
        _isSelect = false;
        selectSprite.gameObject.SetActive(false);
        wearSprite.gameObject.SetActive(false);
    }

    public void UpdateTitleStatus(int group)
    {
        List<TitleInfo> list;
        _hasWeared = false;
        if (GameManager.Instance.TitleMgr.GetTitleMain(_mainGroup).titleDic.TryGetValue(group, out list))
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].State == (int)CondtionTitleStatus.Discharge)
                {
                    _hasWeared = true;
                }
            }
        }
        wearSprite.gameObject.SetActive(_hasWeared);
    }

    void OnClick()
    {
        IsSelect = true;
    }
}
