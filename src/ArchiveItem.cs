/*
 * Draws one recycled portrait cell in the archive list. UpdateArchive binds the cell to an archive
 * id and sets its icon, scale and locked tint from the archive manager's data. Selection runs
 * through IsSelect: a change calls OnSelected, which plays the select or unselect tween and, when
 * the cell is selected, pushes its id into ArchiveDefaultPanel so the detail view follows.
 */
using UnityEngine;
using usercmd;

public class ArchiveItem : MonoBehaviour
{

    public PortraitController archiveicon;                 //头像框
    public UISprite notArchiveicon;                //透明
    public ArchiveDefaultPanel archiveDefaultPanel;
    public UITexture _uiTexture;
    public UIPlayTween selectTween;
    public UIPlayTween unselectTween;
    public event Callback<int> SelectEvent;
    private bool _isSelected;
    private int _id;

    #region Unity Events

    void Awake()
    {
        if (archiveicon == null || notArchiveicon == null)
        {
            if (Global.DEBUG)
                Debug.LogError("ArchiveItem bind error");
            return;
        }
    }

    /// <summary>
    /// The setter acts only on a change, so setting the same value again plays no tween and does
    /// not refresh the panel.
    /// </summary>
    public bool IsSelect
    {
        get { return _isSelected; }
        set
        {
            if (_isSelected != value)
            {
                _isSelected = value;

                OnSelected();
            }
        }
    }
    public int Id
    {
        get { return _id; }
    }

    #endregion
    /// <summary>
    /// 点击头像进行切换
    /// </summary>
    public void UpdateSelectInfo()
    {
        archiveDefaultPanel.CurArchiveItem = _id;
        archiveDefaultPanel.UpdateArchive(_id);
    }

    // 清除一些状态
    public void Clear()
    {
        IsSelect = false;
    }

    /// <summary>
    /// 更新类型按钮状态
    /// </summary>
    /// <param name="id"></param>
    public void UpdateArchive(int id)
    {
        // _id is stored before the null checks, so Id reports the new archive even when nothing
        // gets drawn.
        _id = id;
        ArchiveInfo archiveInfo = Singleton<GameManager>.Instance.ArchiveMgr.GetArchiveInfo(_id);

        ArchiveConfig archiveConfig = ArchiveMgr.GetArchiveConfig(_id);
        if (archiveConfig == null)
        {
            return;
        }

        if (archiveInfo == null)
        {
            return;
        }
        archiveicon.SetPortraitByArchiveId(id);

        ArchiveStatus archiveStatus = (ArchiveStatus)archiveInfo.ArchiveState;

        if (archiveInfo.TabId == (int)MainArchiveTab.Activity)
        {
            // Activity-tab portraits are drawn at 0.6 scale, all others at 1.
            archiveicon.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 1);
        }
        else
        {
            archiveicon.gameObject.transform.localScale = new Vector3(1, 1, 1);
        }

        if (archiveStatus != ArchiveStatus.Active)
        {
            _uiTexture.color = Color.black;
        }
        else
        {
            _uiTexture.color = Color.white;
        }

        // The overlay shows for every archive that is not Active.
        notArchiveicon.gameObject.SetActive(archiveInfo.ArchiveState != (int)ArchiveStatus.Active);
    }

    public void OnSelected()
    {
        // An inactive cell skips the tweens and the panel update, although _isSelected has already
        // changed.
        if (!gameObject.activeSelf)
            return;

        if (_isSelected)
        {
            selectTween.Play(true);
            UpdateSelectInfo();
        }
        else
        {
            unselectTween.Play(true);
        }
    }
}
