/*
 * Drives one row of the purchasable-title list. UpdateTitle fills the row for a title id and price
 * type, and stores the id, price type and price for later clicks. Clicking the text or sprite
 * preview opens the check panel and loads the same id into the preview panel. Clicking buy asks
 * for confirmation and, on yes, sends a purchase request through TitleMgr, while UpdateTitleBuy
 * later refreshes only the buy button and owned marker.
 */
using UnityEngine;


public class CanBuyTitleItem : MonoBehaviour
{
    public TitleAttribute _titleAttribut;
    public UILabel _titleName;
    public UISprite _titleSprite;
    public UIButton _titleBuyButton;
    public UISprite _titleActive;
    public UILabel _titleDes;
    public OpenClosePanel _checkPanel; // 查看特殊称号
    public PreviewTitlePanel _previewPanel; //展示预览 Panel

    /// <summary>
    /// 展示称号的text
    /// </summary>
    public UILabel _titleLable;
    /// <summary>
    /// 展示称号的图
    /// </summary>
    public UISprite _titlePic;
    public IconController _priceIcon;

    private UIButton lableButton;
    private UIButton btnImg;

    private int _price;
    private int _id;
    private int _priceType;

    private string titleName;
    public int Id
    {
        get { return _id; }
    }

    public int TitlePriceType
    {
        get { return _priceType; }
    }
    private void Awake()
    {

        // If any listed binding is missing, Awake stops before wiring clicks, so the row can still
        // show data but ignores its buttons.
        if (_titleBuyButton == null || _titleName == null || _priceIcon == null || _titleActive == null || _previewPanel == null || _checkPanel == null || _titleDes == null)
        {
            if (Global.DEBUG)
                Debug.LogError("CanBuyTitleItem bind error");
            return;
        }
        lableButton = _titleLable.gameObject.GetComponent<UIButton>();
        btnImg  = _titlePic.gameObject.GetComponent<UIButton>();
        EventDelegate.Add(_titleBuyButton.onClick, OnBuyClick);
        EventDelegate.Add(lableButton.onClick, CheckTitleInfo);
        EventDelegate.Add(btnImg.onClick, CheckTitleInfo);
    }

    public void UpdateTitle(int id, int priceType)
    {
        // An unknown id returns at once, leaving the stored id, price and display unchanged.
        TitleConfig config = TitleMgr.GetTitleConfig(id);
        if (config == null)
        {
            return;
        }

        _id = id;
        _priceType = priceType;
        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        TitleInfo titleInfo = titleMgr.GetTitleInfo(id);
        SpecialTitleInfo buyinfo = titleMgr.GetBuyTitleInfo(id, priceType);
        // The price comes from the buy entry for this id and price type, so the same title can
        // carry a different price per price type.
        _price = buyinfo.Price;

        _titleDes.text = LanUtil.GetLanStr(config.TitleDesc);
        _titleName.text = LanUtil.GetLanStr(config.TitleName);
        titleName = LanUtil.GetLanStr(config.TitleName);
        _titleAttribut.Init(id);
        // State 0 shows the buy button; any other state shows the owned marker instead.
        _titleBuyButton.gameObject.SetActive(titleInfo.State == 0);
        _titleActive.gameObject.SetActive(titleInfo.State != 0 || titleInfo.State == 2 || titleInfo.State == 3);
        _priceIcon.gameObject.SetActive(true);
        // Price type 1 picks one language entry for the price caption; every other type picks the
        // other.
        string priceText = (_priceType==1?LanUtil.GetLanStr(6545): LanUtil.GetLanStr(6516));
        _priceIcon.SetIcon(_priceType, _price, priceText);

        // The title level, cast to TitleOverViewType, picks the preview. Lable shows the localized
        // name as text, and anything above it shows a sprite from the Title resource table. If
        // that lookup gives no config, the sprite keeps whatever this pooled row showed before.
        TitleOverViewType titleOverViewType = (TitleOverViewType)titleInfo.TitleLevel;
        if (titleOverViewType > TitleOverViewType.Lable)
        {
            ResourceConfig rConfig = null;
            ResourceConfig.Resource r = ResourceConfig.GetResource(ResourceConfig.ResourceType.Title, config.ShowID, out rConfig);
            if (rConfig != null)
            {
                _titlePic.atlas = rConfig.IconAtlas;
                _titlePic.spriteName = r.iconSprite;
            }

        }
        else 
        {
            _titleLable.text = LanUtil.GetLanStr(config.TitleName);
        }
        _titleLable.gameObject.SetActive(titleOverViewType == TitleOverViewType.Lable);
        _titlePic.gameObject.SetActive(titleOverViewType > TitleOverViewType.Lable);
    }

    //设置展示属性 展示特性
    private void CheckTitleInfo()
    {
        _checkPanel.Open();
        _previewPanel.UndateTitleInfo(_id);
    }

    /// <summary>
    /// Used after a title change: re-reads the state and toggles only the buy button and owned
    /// marker, leaving text, price and preview as they are.
    /// </summary>
    public void UpdateTitleBuy(int id)
    {
        TitleConfig config = TitleMgr.GetTitleConfig(id);
        if (config == null)
        {
            return;
        }
        TitleMgr titleMgr = GameManager.Instance.TitleMgr;
        TitleInfo titleInfo = titleMgr.GetTitleInfo(id);
        _titleBuyButton.gameObject.SetActive(titleInfo.State == 0);
        _titleActive.gameObject.SetActive(titleInfo.State != 0 || titleInfo.State == 2 || titleInfo.State == 3);
    }
    private void OnBuyClick()
    {
        // Price type 2 uses a localized confirmation text and any other type a literal format
        // string, each with the stored price inserted.
        if (_priceType == 2)
        {
            AlertMgr.Instance.OpenYesOrNoPanel(string.Format(LanUtil.GetLanStr(220006), _price), BuyTitle);
        }
        else
        {
            AlertMgr.Instance.OpenYesOrNoPanel(string.Format("您是否花费RMB{0}元购买称号",_price), BuyTitle);
        }
    }
    private void BuyTitle(bool yesOrNo)
    {
        if (yesOrNo)
        {
            TitleMgr titleMgr = GameManager.Instance.TitleMgr;
            // Only the not-enough result is handled here, with a recharge prompt; the row itself
            // is refreshed through UpdateTitleBuy.
            BuyTitleResult result = titleMgr.ReqBuyFestivalTitle(_id, _priceType);
            if (result == BuyTitleResult.SoulNotEnough)
            {
                AlertMgr.Instance.NoticeRechargeSoul();
            }
        }
    }
}
