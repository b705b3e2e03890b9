/*
 * A purchase dialog where the player picks a quantity on a progress bar and buys an item through
 * either the exchange path or the store path. When the attached OpenClosePanel opens it,
 * OnPanelOpenStart reads an ItemTipsParam, gets the item id and unit price from config or from the
 * store manager, and fills in the icon, description and price labels. ChangeLabel turns the bar
 * value into _chargeCount, and SetLabelColor compares the total cost with the player's balance.
 * OnBuyClick sends the request to the manager that matches the param's system type and then closes
 * the panel.
 */
using UnityEngine;

public class BuyTipsPanel : MonoBehaviour {
    public UIProgressBar progressBar;
    public UIButton plusBtn;
    public UIButton minusBtn;
    public UIButton buyBtn;
    public UILabel desLabel;
    public UILabel chargeCountLabel;
    public UILabel moneyCountLabel;
    public ItemIconInfo itemIcon;
    public UISprite imgMoneyType;

    /// <summary>
    /// Taken from the same GameObject in Awake; used to subscribe to the open event and to close
    /// the panel after a purchase.
    /// </summary>
    OpenClosePanel _openClosePanel;

    /// <summary>
    /// Cost of one unit; multiplied by _chargeCount for both the displayed total and the
    /// affordability check.
    /// </summary>
    int _price; 				//单价
    /// <summary>
    /// Starts at -1 and stays there until an open finds an item; ChangeLabel ignores bar changes
    /// while it is -1.
    /// </summary>
    int _itemId;       // 物品Id
    /// <summary>
    /// Quantity to buy; starts at 1 and is afterwards the bar value times 100, rounded.
    /// </summary>
    int _chargeCount;		//充值个数	

    /// <summary>
    /// Kept from the last open because OnBuyClick and SetLabelColor branch on its systemType, so
    /// the panel must have been opened with a parameter first.
    /// </summary>
    ItemTipsParam _tipsParam;

    /// <summary>
    /// Icon id handed to SetMoneySprite on the exchange path.
    /// </summary>
    const int SOUL_ICON = 4;

    private void Awake () {
        _itemId = -1;
        _chargeCount = 1;

        // A missing binding is only reported in debug builds; the code below runs either way.
        if (progressBar == null || plusBtn == null || minusBtn == null || buyBtn == null
            || desLabel == null || chargeCountLabel == null
            || itemIcon == null) {
            if (Global.DEBUG) {
                Debug.LogError("BuyTipsPanel component not bind!");
            }
        }

        _openClosePanel = GetComponent<OpenClosePanel>();
        // Removed again in OnDestroy, so the handler stays subscribed for the life of this
        // component.
        _openClosePanel.OnOpenStartEvent += OnPanelOpenStart;

        EventDelegate.Add(plusBtn.onClick, OnPlus);
        EventDelegate.Add(minusBtn.onClick, OnMinus);
        EventDelegate.Add(buyBtn.onClick, OnBuyClick);
    }

    void OnDestroy () {
        _openClosePanel.OnOpenStartEvent -= OnPanelOpenStart;
    }

    /// <summary>
    /// A null parameter returns early and keeps the state from the previous open.
    /// </summary>
    void OnPanelOpenStart (object param) {
        if (param == null) {
            return;
        }

        _tipsParam = (ItemTipsParam)param;
        // Exchange path: the price comes from lottery setting 1 or the fortune setting, chosen by
        // item id; any other id keeps whatever _price was set before.
        if (_tipsParam.systemType == SystemType.Exchange) {
            _itemId = _tipsParam.itemId;

            LotterySetting lotterySetting = ConfigManager.Instance.Lottery.GetConfigById(1);
            // Without the lottery setting it returns before the labels and the bar are updated.
            if (lotterySetting == null) {
                return;
            }

            if (_itemId == 5121) {
                _price = lotterySetting.SilverBoxSoulPrice;
            }
            else if (_itemId == 5122) {
                _price = lotterySetting.GoldBoxSoulPrice;
            }
            else if (_itemId == 5123) {
                _price = ConfigManager.Instance.MillionsFortuneSetting.GetConfigById(1).Price;
            }

            UpdateTickitPanel();
        }
        else {
            // On the store path the param's itemId is a store key; the real item id is read from
            // the entry's ShopItemDetail.
            ShopBaseInfo shopInfo = GameManager.Instance.MillionLuckMgr.GetMillionStoreConfig(_tipsParam.itemId);
            if (shopInfo == null) {
                return;
            }

            _itemId = shopInfo.ShopItemDetail.ItemId;
            _price = shopInfo.Price;
            UpdateMillionItemPanel(shopInfo);
        }

        // Mathf.Max(0.01f, 0) is 0.01, so the bar opens at its first step, which ChangeLabel maps
        // to a quantity of 1 (0.01 × 100).
        progressBar.value = Mathf.Max(0.01f, 0);
    }

    /// <summary>
    /// Shows the unit price rather than a total, then colours it using the current _chargeCount.
    /// </summary>
    void UpdateTickitPanel () {
        ItemConfig itemConfig = ConfigManager.Instance.Item.GetConfigById(_itemId);

        itemIcon.SetItemEx(_itemId);
        desLabel.text = ItemManager.GetItemDescription(_itemId, itemConfig.ItemDescribe);
        moneyCountLabel.text = _price.ToString();

        //设置icon
        SetMoneySprite(SOUL_ICON);
        SetLabelColor();
    }

    /// <summary>
    /// The currency icon is looked up from the entry's PriceType; the label colour is not set on
    /// this path.
    /// </summary>
    void UpdateMillionItemPanel (ShopBaseInfo storeConfig) {
        itemIcon.SetItemEx(_itemId);
        desLabel.text = ItemManager.GetItemDescription(_itemId, storeConfig.CommodityDesc);
        moneyCountLabel.text = _price.ToString();
        int iconId = ConfigManager.Instance.IconConfig.GetIconId(IconSystemId.Item, storeConfig.PriceType);
        SetMoneySprite(iconId);
    }

    void OnBuyClick () {
        if (_tipsParam.systemType == SystemType.Exchange) {
            OnBuyTicket();
        }
        else {
            OnBuyMillionItem();
        }
    }

    /// <summary>
    /// Asks the recharge manager to buy _chargeCount of _itemId and shows a recharge notice when
    /// soul is short; the final ClosePanel runs whatever the result.
    /// </summary>
    void OnBuyTicket () {
        AlertMgr alertMgr = AlertMgr.Instance;
        GameManager gameManager = GameManager.Instance;

        PurchaseFailedType purchaseFailedType = gameManager.RechargeMgr.ReqPurchaseLotteryItem(_itemId, _chargeCount);
        if (purchaseFailedType == PurchaseFailedType.SoulNotEnough) {
            alertMgr.NoticeRechargeSoul();
            bool opened = gameManager.RechargeMgr.IsOpen;
            if (opened) {
                _openClosePanel.ClosePanel();
            }
        }

        _openClosePanel.ClosePanel();
    }

    /// <summary>
    /// Sends the store key from the param, not the resolved _itemId; each of the two listed
    /// failures shows a localized tip, and the panel closes in every case.
    /// </summary>
    void OnBuyMillionItem () {
        AlertMgr alertMgr = AlertMgr.Instance;

        MillionLuckMgr.ExchangeResult exchangeResult = GameManager.Instance.MillionLuckMgr.ExchangeMillionItem(_tipsParam.itemId, _chargeCount);
        if (exchangeResult == MillionLuckMgr.ExchangeResult.ScoreNotEnough) {
            alertMgr.OpenSimpleTips(LanUtil.GetLanStr(104002), null);
        }
        else if (exchangeResult == MillionLuckMgr.ExchangeResult.MaxItemNum) {
            alertMgr.OpenSimpleTips(LanUtil.GetLanStr(3702), null);
        }

        _openClosePanel.ClosePanel();
    }

    //进度条改变的时候,改变文字
    public void ChangeLabel () {
        // Acts only while NGUI reports a current bar. Example: value 0.37 gives _chargeCount 37,
        // and with _price 20 the total 740 goes into the formatted string. A value of 0 gives a
        // quantity of 0.
        if (UIProgressBar.current != null) {
            if (_itemId == -1) {
                return;
            }

            _chargeCount = Mathf.RoundToInt(UIProgressBar.current.value * 100f);
            chargeCountLabel.text = _chargeCount.ToString();

            int total = _chargeCount * _price;
            moneyCountLabel.text = string.Format(LanUtil.GetLanStr(5911), total);

            SetLabelColor();
        }
    }

    /// <summary>
    /// One press moves the bar by one hundredth, which is one unit on ChangeLabel's scale.
    /// </summary>
    void OnPlus () {
        progressBar.value += 0.01f;
    }

    void OnMinus () {
        progressBar.value -= 0.01f;
    }

    /// <summary>
    /// The Million system checks MillionScore and every other system checks Soul. Example: balance
    /// 500 with 3 × 200 = 600 is short, so colour id 14 is used instead of 0.
    /// </summary>
    void SetLabelColor () {
        int soulValue = 0;
        PlayerBaseInfo info = GameManager.Instance.MainPlayer.PlayerInfo;
        if (_tipsParam.systemType == SystemType.Million) {	//万象
            soulValue = info.MillionScore;
        }
        else {
            soulValue = info.Soul;
        }

        int textColorId = soulValue >= _chargeCount * _price ? 0 : 14;
        ColorConfig colorConfig = Singleton<ColorConfig>.Instance;
        moneyCountLabel.color = colorConfig.GetColor(textColorId);
    }

    /// <summary>
    /// When the lookup returns no atlas, the sprite keeps its previous image.
    /// </summary>
    void SetMoneySprite (int iconId) {
        ResourceConfig configAtlas = null;
        ResourceConfig.Resource resource = ResourceConfig.GetResource(ResourceConfig.ResourceType.Icon, iconId, out configAtlas);
        if (configAtlas != null) {
            imgMoneyType.atlas = configAtlas.IconAtlas;
            imgMoneyType.spriteName = resource.iconSprite;
        }
    }
} //class end
