/*
 * One slot in the recent-title list. init(id) shows either a placeholder text for id -1, the
 * title's name as text, or its sprite, plus a worn marker; clicking either button asks TitleMgr to
 * change that title's state.
 */
using UnityEngine;

public class RecentTitleItem : MonoBehaviour
{
    public UISprite _titleicon;
    public UILabel _notitle;
    public UISprite _titleWear;

    public UIButton _sprButton;
    public UIButton _labButton;

    private int _id;
    public int Id
    {
        get { return _id; }
    }
    private void Awake()
    {
        if (_titleicon == null || _notitle == null || _titleWear == null || _labButton ==null || _sprButton ==null)
        {
            if (Global.DEBUG)
                Debug.LogWarning("RecentTitleItem bind error");
        }

        EventDelegate.Add(_sprButton.onClick, OnClickChangeStatus);
        EventDelegate.Add(_labButton.onClick, OnClickChangeStatus);
    }

    private void OnClickChangeStatus()
    {
        // Clicks are ignored for the empty slot (-1), and when the sprite component is disabled
        // and the text is null.
        if ((!(_titleicon.enabled) && _notitle.text == null) || _id == -1)
        {
            return;
        }

        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        titleMgr.ReqChangeTitleState(_id);
    }

    public void init(int id)
    {
        _id = id;
        // -1 marks an empty slot; the name label is reused for the localized placeholder.
        if (id == -1)
        {
            _notitle.gameObject.SetActive(true);
            _notitle.text = LanUtil.GetLanStr(220011);
            _titleWear.gameObject.SetActive(false);
            _titleicon.gameObject.SetActive(false);
        }
        else
        {
            TitleMgr titleMgr = GameManager.Instance.TitleMgr;
            TitleInfo titleInfo = titleMgr.GetTitleInfo(id);
            // If the title info or config is missing, the slot keeps its previous display,
            // although _id already holds the new id.
            if (titleInfo != null)
            {

                TitleConfig config = TitleMgr.GetTitleConfig(id);
                if (config == null)
                {
                    return;
                }
                TitleOverViewType titleOverViewType = (TitleOverViewType)titleInfo.TitleLevel;
                // Levels above Lable show a sprite and null the text; if the sprite name is empty,
                // nothing here changes.
                if (titleOverViewType > TitleOverViewType.Lable)
                {
                    ResourceConfig rConfig = null;
                    ResourceConfig.Resource r = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, config.ShowID, out rConfig);
                    if (!string.IsNullOrEmpty(r.iconSprite))
                    {
                        _titleicon.gameObject.SetActive(true);
                        _titleicon.atlas = rConfig.IconAtlas;
                        _titleicon.spriteName = r.iconSprite;
                        _notitle.text = null;
                    }
                }
                else 
                {
                    _titleicon.gameObject.SetActive(false);
                    _notitle.gameObject.SetActive(true);
                    _notitle.text = LanUtil.GetLanStr(config.TitleName);
                }
                // The wear marker shows only for state 2.
                _titleWear.gameObject.SetActive(titleInfo.State == 2);
            }
        }
    }
}
