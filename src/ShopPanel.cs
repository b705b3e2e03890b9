/*
 * Drives one shop screen. It listens to ShopMgr and player-attribute events, and when a change
 * concerns the current shopType while the panel is open it redraws the item grid, the refresh
 * countdown, the discount marker and the refresh-cost widgets. Opening the panel shows cached
 * ShopInfo or requests it, and subscribes the countdown event, which closing removes. The grid
 * reuses a pool of ShopItemIconInfo objects seeded with the template, grown by cloning and never
 * shrunk, only hidden. Button handlers either send refresh and buy requests through ShopMgr after
 * local checks or show notices.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Awake and the open/close handlers read OpenClosePanel from this GameObject, and RequireComponent
/// keeps it present.
/// </summary>
[RequireComponent(typeof(OpenClosePanel))]
public class ShopPanel : MonoBehaviour
{
    /// <summary>
    /// 商店类型
    /// </summary>
    public ShopType shopType;

    
    /// <summary>
    /// 刷新倒计时
    /// </summary>
    public UILabel refreshLabel;

    /// <summary>
    /// 强制刷新文本
    /// </summary>
    public UILabel forceRefreshInfoLabel;
    public UISprite forceRefreshSpr;
    public UILabel refreshCardNum;
    public UISprite refreshCardSpr;


    
    /// <summary>
    /// OnShopRefreshStateChanged shows these two objects alternately, never both at once.
    /// </summary>
    public GameObject freeRefreshObj;  // 免费刷新对象
    public GameObject notFreeRefreshObj;   // 不是免费刷新对象

    /// <summary>
    /// 打折标记按钮
    /// </summary>
    public UISprite discountSpr;

    /// <summary>
    /// 折扣文本
    /// </summary>
    public UILabel discountText;

    /// <summary>
    /// 售罄弹出框
    /// </summary>
    public OpenClosePanel sellOutPopNotice;

    /// <summary>
    /// 商店物品父类
    /// </summary>
    public UIGridSpec shopItemGrid;
    /// <summary>
    /// 模板商店物品
    /// </summary>
    public ShopItemIconInfo templateShopItem;

    /// <summary>
    /// 是否注册了商店刷新时间更新事件
    /// </summary>
    private bool _isRegistShopRefreshTimeUpdateEvent;

    /// <summary>
    /// 分组标签
    /// </summary>
    public UIToggle allToggle;
    /// <summary>
    /// The six category toggles, counting allToggle, are wired to OnChangeTag only when every one
    /// of them is assigned, and UpdateToggleState shows or hides them as a set.
    /// </summary>
    public UIToggle charToggle;
    public UIToggle weaponToggle;
    public UIToggle materialToggle;
    public UIToggle girlToggle;
    public UIToggle otherToggle;

    /// <summary>
    /// Holds the ShopInfo last passed to UpdateShop. Handlers that read it return early while it is
    /// null.
    /// </summary>
    private ShopInfo _curShop;
    private OpenClosePanel _openClosePanel;
    /// <summary>
    /// Pool of item icons, index-aligned with _curShop.ItemList. Element 0 is templateShopItem
    /// itself.
    /// </summary>
    private List<ShopItemIconInfo> _shopItemIconList = new List<ShopItemIconInfo>();

    private void Awake()
    {
        // If any required binding is missing the method stops here, so no events are subscribed
        // and _openClosePanel stays null.
        if (shopItemGrid == null ||
            refreshLabel == null ||
            forceRefreshSpr == null ||
            forceRefreshInfoLabel == null ||
            sellOutPopNotice == null ||
            discountSpr == null ||
            discountText == null ||
            templateShopItem == null ||
            refreshCardNum == null ||
            refreshCardSpr == null ||
            freeRefreshObj == null ||
            notFreeRefreshObj == null
            )
        {
            if (Global.DEBUG)
            {
                UnityEngine.Debug.LogWarning(shopType + " shop panel bind error");
            }

            return;
        }


        if (allToggle != null && charToggle != null && weaponToggle != null &&
            materialToggle != null && girlToggle != null && otherToggle != null)
        {
            EventDelegate.Add(allToggle.onChange, OnChangeTag);
            EventDelegate.Add(charToggle.onChange, OnChangeTag);
            EventDelegate.Add(weaponToggle.onChange, OnChangeTag);
            EventDelegate.Add(materialToggle.onChange, OnChangeTag);
            EventDelegate.Add(girlToggle.onChange, OnChangeTag);
            EventDelegate.Add(otherToggle.onChange, OnChangeTag);
        }

        GameManager gameManager = Singleton<GameManager>.Instance;
        ShopMgr shopMgr = gameManager.Shop;
        // These subscriptions last for the component's lifetime and are removed in OnDestroy. The
        // countdown event is tied to open and close instead.
        shopMgr.BaseInfoChangedEvent += OnBaseInfoChanged;
        shopMgr.OnShopInfoChangedEvent += OnShopInfoChanged;
        // A discount change is handled like a shop info change, because UpdateShop also redraws
        // the discount marker.
        shopMgr.ShopDiscountChangedEvent += OnShopInfoChanged;
        shopMgr.OnShopRefreshStateChangedEvent += OnShopRefreshStateChanged;
        shopMgr.OnShopItemChangeEvent += OnShopItemChange;
        gameManager.MainPlayer.OnPlayerAttributeChangedEvent += OnPlayerAttributeChanged;

        
        // The sold-out notice starts closed and the discount marker starts hidden until UpdateShop
        // decides.
        sellOutPopNotice.Close(false);
        discountSpr.gameObject.SetActive(false);

        _openClosePanel = GetComponent<OpenClosePanel>();
        _openClosePanel.OnOpenStartEvent += OnPanelStartOpen;
        _openClosePanel.OnCloseStartEvent += OnCloseStart;

        // Runs last so the template is registered as the first pool slot before any UpdateShop
        // call.
        InitShopItemInfo();
    }

    /// <summary>
    /// 切换标签
    /// </summary>
    private void OnChangeTag()
    {
        // The checks run in a fixed order and the first checked toggle wins. If none is checked,
        // shopType is kept and that same shop is reloaded. allToggle maps to PuyuanShop.
        if (allToggle.value)
        {
            this.shopType = ShopType.PuyuanShop;
        }
        else if (charToggle.value)
        {
            this.shopType = ShopType.CharacterShop;
        }
        else if (weaponToggle.value)
        {
            this.shopType = ShopType.WeaponShop;
        }
        else if (materialToggle.value)
        {
            this.shopType = ShopType.MaterialShop;
        }
        else if (girlToggle.value)
        {
            this.shopType = ShopType.GirlShop;
        }
        else if (otherToggle.value)
        {
            this.shopType = ShopType.OtherShop;
        }

        ChangeShop(this.shopType);
    }

    private void InitShopItemInfo()
    {
        // Grid children are sorted alphabetically, and UpdateShop renames the visible icons before
        // calling Reposition.
        shopItemGrid.sorting = UIGridSpec.Sorting.Alphabetic;

        // The template is hidden and kept as pool slot 0, so it is reused for the first item and
        // also serves as the source for clones.
        templateShopItem.gameObject.SetActive(false);
        _shopItemIconList.Add(templateShopItem);
    }

    private void OnDestroy()
    {
        if (_openClosePanel != null)
        {
            _openClosePanel.OnOpenStartEvent -= OnPanelStartOpen;
        }

        GameManager gameManager = Singleton<GameManager>.Instance;
        // This check skips teardown when the GameManager singleton is gone. The countdown handler
        // is removed only when the flag says it is attached, which keeps each removal paired with
        // the subscription made in OnPanelStartOpen.
        if (gameManager != null)
        {
            ShopMgr shopMgr = gameManager.Shop;

            shopMgr.BaseInfoChangedEvent -= OnBaseInfoChanged;
            shopMgr.OnShopInfoChangedEvent -= OnShopInfoChanged;
            shopMgr.ShopDiscountChangedEvent -= OnShopInfoChanged;
            shopMgr.OnShopItemChangeEvent -= OnShopItemChange;
            shopMgr.OnShopRefreshStateChangedEvent -= OnShopRefreshStateChanged;

            gameManager.MainPlayer.OnPlayerAttributeChangedEvent -= OnPlayerAttributeChanged;

            if (_isRegistShopRefreshTimeUpdateEvent)
            {
                gameManager.Shop.OnShopRefreshTimeUpdateEvent -= OnShopRefreshTimeUpdate;
                _isRegistShopRefreshTimeUpdateEvent = false;
            }
        }
    }

    private void OnPlayerAttributeChanged(PlayerAttributeType attributeType, int changeValue)
    {
        // Attribute changes are ignored while the panel is closed. A currency is chosen only when
        // the attribute belongs to the shop shown, for example Gold or Soul for PuyuanShop or
        // ArenaPoint for ArenaShop. Any other pairing leaves None, and nothing is redrawn.
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        CurrencyType currencyType = CurrencyType.None;
        if (attributeType == PlayerAttributeType.Gold && shopType == ShopType.PuyuanShop)
        {
            currencyType = CurrencyType.Gold;
        }
        else if (attributeType == PlayerAttributeType.Soul && shopType == ShopType.PuyuanShop)
        {
            currencyType = CurrencyType.Soul;
        }
        else if (attributeType == PlayerAttributeType.ArenaPoint && shopType == ShopType.ArenaShop)
        {
            currencyType = CurrencyType.ArenaPoint;
        }
        else if (attributeType == PlayerAttributeType.Contribution && shopType == ShopType.GangShop)
        {
            currencyType = CurrencyType.GangContributePoint;
        }
        else if (attributeType == PlayerAttributeType.TrialPoint && shopType == ShopType.SoulTrialShop)
        {
            currencyType = CurrencyType.SoulTrialPoint;
        }
        else if (attributeType == PlayerAttributeType.RankPoint && shopType == ShopType.RankingShop)
        {
            currencyType = CurrencyType.RankPoint;
        }
        else if (attributeType == PlayerAttributeType.WorldBossPoint && shopType == ShopType.WorldBossShop)
        {
            currencyType = CurrencyType.WorldBossPoint;
        }

        if (currencyType != CurrencyType.None)
        {
            OnCurrencyChange(currencyType);
        }
    }

    /// <summary>
    /// 更新开启分组状态
    /// </summary>
    private void UpdateToggleState()
    {
        // Only PuyuanShop has category toggles. For that shop they are all shown or all hidden
        // according to ShopMgr.IsOpenFication.
        if (shopType != ShopType.PuyuanShop)
        {
            return;
        }

        bool isOpen = Singleton<GameManager>.Instance.Shop.IsOpenFication;

        allToggle.gameObject.SetActive(isOpen);
        charToggle.gameObject.SetActive(isOpen);
        weaponToggle.gameObject.SetActive(isOpen);
        materialToggle.gameObject.SetActive(isOpen);
        girlToggle.gameObject.SetActive(isOpen);
        otherToggle.gameObject.SetActive(isOpen);
    }

    private void OnPanelStartOpen(object param)
    {
        UpdateToggleState();

        ShopMgr shopMgr = Singleton<GameManager>.Instance.Shop;
        // A cached ShopInfo is drawn at once. Otherwise only a request is sent, and the grid keeps
        // its previous content until a later event calls UpdateShop.
        ShopInfo shopInfo = shopMgr.FindShopInfo(shopType);
        if (shopInfo == null)
        {
            shopMgr.ReqShopInfo(shopType);
        }
        else
        {
            UpdateShop(shopInfo);
        }

        // The refresh-card sprite and count are set from the shop's refresh item whether or not
        // shop info was cached. A missing refresh item shows count 0.
        int rreshShopTypeIconId = Singleton<ConfigManager>.Instance.IconConfig.GetIconId(IconSystemId.Shop,
            ShopMgr.GetRefreshShopItemId(shopType));
            ResourceConfig iconResContainer = null;
        ResourceConfig.Resource forceRefreshIconSprRes = ResourceConfig.GetResource(
            ResourceConfig.ResourceType.Icon, rreshShopTypeIconId, out iconResContainer);
        if (iconResContainer != null)
        {
            refreshCardSpr.atlas = iconResContainer.IconAtlas;
            refreshCardSpr.spriteName = forceRefreshIconSprRes.iconSprite;
        }
        
        ItemInfo refreshItem = ShopMgr.GetRefreshShopItem(shopType);
        refreshCardNum.text = string.Format(LanUtil.GetLanStr(2306), refreshItem == null ? 0 : refreshItem.ItemCount);

        // Subscribed on each open and removed in OnCloseStart or OnDestroy. The flag records
        // whether a removal is due.
        shopMgr.OnShopRefreshTimeUpdateEvent += OnShopRefreshTimeUpdate;
        _isRegistShopRefreshTimeUpdateEvent = true;
    }

    /// <summary>
    /// 切换商店
    /// </summary>
    /// <param name="type"></param>
    private void ChangeShop(ShopType type)
    {
        // Uses the same cache-or-request logic as OnPanelStartOpen, for when a category toggle
        // changes shopType. The countdown subscription is left as it is.
        ShopMgr shopMgr = Singleton<GameManager>.Instance.Shop;
        ShopInfo shopInfo = shopMgr.FindShopInfo(type);
        if (shopInfo == null)
        {
            shopMgr.ReqShopInfo(type);
        }
        else
        {
            UpdateShop(shopInfo);
        }
    }

    private void OnCloseStart()
    {
        if (_isRegistShopRefreshTimeUpdateEvent)
        {
            Singleton<GameManager>.Instance.Shop.OnShopRefreshTimeUpdateEvent -= OnShopRefreshTimeUpdate;
            _isRegistShopRefreshTimeUpdateEvent = false;
        }
    }

    /// <summary>
    /// 商店刷新时间更新事件
    /// </summary>
    private void OnShopRefreshTimeUpdate()
    {
        // Called on each countdown update. Before the first UpdateShop there is no shop to show.
        // RefreshCD is formatted with TimeToString2 into language string 3701.
        if (_curShop == null)
        {
            return;
        }

        StringBuilder sb = Global.defaultStringBuilder;
        sb.Clear();

        refreshLabel.text = string.Format(LanUtil.GetLanStr(3701), _curShop.RefreshCD.TimeToString2());
    }

    private void OnBaseInfoChanged()
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        // A base info change redraws the current shop only when ShopMgr already holds its info,
        // and no request is sent.
        ShopInfo shopInfo = Singleton<GameManager>.Instance.Shop.FindShopInfo(shopType);
        if (shopInfo != null)
        {
            UpdateShop(shopInfo);
        }
    }

    private void OnShopInfoChanged(ShopType type)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        // Events for other shop types are ignored, so only the displayed shop is redrawn.
        if (type != shopType)
        {
            return;
        }

        ShopInfo shopInfo = Singleton<GameManager>.Instance.Shop.GetShopInfo(shopType);
        UpdateShop(shopInfo);
    }

    private void OnShopItemChange(ShopType type, ShopItemInfo info)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        if (type != shopType)
        {
            return;
        }

        // A single item change rebinds only the matching icon instead of rebuilding the grid.
        UpdateShopItem(info);
    }

    /// <summary>
    /// 商店刷新状态改变
    /// </summary>
    /// <param name="type"></param>
    private void OnShopRefreshStateChanged(ShopType type)
    {
        if (!_openClosePanel.IsOpened)
        {
            return;
        }

        if (type != shopType)
        {
            return;
        }

        // A free refresh, or a null _curShop, shows freeRefreshObj alone. Otherwise the cost
        // widgets are filled in one of three ways. With soul refresh disabled, they show the
        // refresh item at cost 1, in color 13 when at least one is owned and 14 otherwise. With
        // soul refresh enabled and items owned, they show the item in color 13. With none owned,
        // they show icon id 4 and the soul cost from GetRefreshShopSoulNum, colored by
        // CanForceRefreshShop.
        if (_curShop != null && !_curShop.IsFreeRefresh)
        {
            GameManager gameManager = Singleton<GameManager>.Instance;

            notFreeRefreshObj.gameObject.SetActive(true);
            freeRefreshObj.gameObject.SetActive(false);
            ItemInfo refreshItem = ShopMgr.GetRefreshShopItem(type);
            int refreshItemID = ShopMgr.GetRefreshShopItemId(type);
            // The count shown is the total that ItemMgr reports for the refresh item id.
            int refreshItemCount = gameManager.ItemMgr.GetItemCount( refreshItemID);
            refreshCardNum.text = string.Format(LanUtil.GetLanStr(2306), refreshItemCount);

            if (!_curShop.IsEnableSoulRefresh)
            {
                int rreshShopTypeIconId =
                    Singleton<ConfigManager>.Instance.IconConfig.GetIconId(
                        IconSystemId.Shop,
                        refreshItem != null
                            ? refreshItem.ItemId
                            : ShopMgr.GetRefreshShopItemId(type));
                ResourceConfig iconResContainer = null;
                ResourceConfig.Resource forceRefreshIconSprRes = ResourceConfig.GetResource(
                    ResourceConfig.ResourceType.Icon, rreshShopTypeIconId, out iconResContainer);
                if (iconResContainer != null)
                {
                    forceRefreshSpr.atlas = iconResContainer.IconAtlas;
                    forceRefreshSpr.spriteName = forceRefreshIconSprRes.iconSprite;
                }
                forceRefreshInfoLabel.text = string.Format(LanUtil.GetLanStr(2306), 1);
                forceRefreshInfoLabel.color =
                    Singleton<ColorConfig>.Instance.GetColor(refreshItemCount > 0
                        ? 13
                        : 14);
            }
            else if (refreshItemCount > 0)
            {
                int rreshShopTypeIconId =
                    Singleton<ConfigManager>.Instance.IconConfig.GetIconId(IconSystemId.Shop, refreshItem.ItemId);
                ResourceConfig iconResContainer = null;
                ResourceConfig.Resource forceRefreshIconSprRes = ResourceConfig.GetResource(
                    ResourceConfig.ResourceType.Icon, rreshShopTypeIconId, out iconResContainer);
                if (iconResContainer != null)
                {
                    forceRefreshSpr.atlas = iconResContainer.IconAtlas;
                    forceRefreshSpr.spriteName = forceRefreshIconSprRes.iconSprite;
                }
                forceRefreshInfoLabel.text = string.Format(LanUtil.GetLanStr(2306), 1);
                forceRefreshInfoLabel.color =
                    Singleton<ColorConfig>.Instance.GetColor(13);
            }
            else
            {
                int rreshShopTypeIconId = Singleton<ConfigManager>.Instance.IconConfig.GetIconId(
                    IconSystemId.Shop, 4);
                ResourceConfig iconResContainer = null;
                ResourceConfig.Resource forceRefreshIconSprRes = ResourceConfig.GetResource(
                    ResourceConfig.ResourceType.Icon, rreshShopTypeIconId, out iconResContainer);
                if (iconResContainer != null)
                {
                    forceRefreshSpr.atlas = iconResContainer.IconAtlas;
                    forceRefreshSpr.spriteName = forceRefreshIconSprRes.iconSprite;
                }
                forceRefreshInfoLabel.text = string.Format(LanUtil.GetLanStr(2306),
                    ShopMgr.GetRefreshShopSoulNum(type));
                int colorType = gameManager.Shop.CanForceRefreshShop(type, RefreshShopType.Soul)
                    ? 13
                    : 14;
                forceRefreshInfoLabel.color =
                    Singleton<ColorConfig>.Instance.GetColor(colorType);
            }
        }
        else
        {
            notFreeRefreshObj.gameObject.SetActive(false);
            freeRefreshObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 货币值改变
    /// </summary>
    private void OnCurrencyChange(CurrencyType currencyType)
    {
        if (_curShop == null)
        {
            return;
        }
        // A relevant currency change first redraws the refresh-cost widgets, whose colors depend
        // on owned counts and CanForceRefreshShop. It then rebinds every item icon of the current
        // shop.
        OnShopRefreshStateChanged(this.shopType);

        // Repeats the attribute-to-shop pairing from OnPlayerAttributeChanged. Since && binds
        // tighter than ||, the first clause reads (Soul or Gold) and PuyuanShop.
        if ((currencyType == CurrencyType.Soul || currencyType == CurrencyType.Gold) &&
            this.shopType == ShopType.PuyuanShop ||
            (currencyType == CurrencyType.ArenaPoint && shopType == ShopType.ArenaShop) ||
            (currencyType == CurrencyType.GangContributePoint && shopType == ShopType.GangShop) ||
            (currencyType == CurrencyType.SoulTrialPoint && shopType == ShopType.SoulTrialShop) ||
            (currencyType == CurrencyType.RankPoint && shopType == ShopType.RankingShop) ||
            (currencyType == CurrencyType.WorldBossPoint && shopType == ShopType.WorldBossShop) )
        {
            List<ShopItemInfo> shop = _curShop.ItemList;
            for (int i = 0; i < shop.Count; i++)
            {
                UpdateShopItem(shop[i]);
            }
        }
    }

    private void UpdateShop(ShopInfo shop)
    {
        // For PuyuanShop, ShopMgr's changed flag is cleared each time the shop is drawn.
        _curShop = shop;
        if (shopType == ShopType.PuyuanShop)
        {
            Singleton<GameManager>.Instance.Shop.ClearPuyuanShopInfoChangedFlag();
        }

        UIManager uiManager = Singleton<UIManager>.Instance;
        // Any open purchase confirmation is closed before the item list is redrawn.
        if (uiManager.IsPanelOpend(PanelType.BuyItemPanel))
        {
            uiManager.ClosePanel(PanelType.BuyItemPanel, false);
        }

        // The pool only grows. With 1 icon and 6 items, count is 5 and five clones are made. With
        // 8 icons and 6 items nothing is created, and the loop below hides icons 6 and 7.
        int count = Mathf.Abs(_shopItemIconList.Count - _curShop.ItemList.Count);
        if (_shopItemIconList.Count < _curShop.ItemList.Count)
        {
            Transform t = templateShopItem.transform;
            Transform gridT = shopItemGrid.transform;
            for (int i = 0; i < count; i++)
            {
                // Clones copy the template, which is inactive, so each stays hidden until the loop
                // below activates it. Parenting to the grid and resetting scale and rotation lays
                // each clone out like the template.
                ShopItemIconInfo shopItemIconInfo = Object.Instantiate(templateShopItem,
                    t.position,
                    t.rotation);
                Transform shopItemIconT = shopItemIconInfo.transform;
                shopItemIconT.parent = gridT;
                shopItemIconT.localScale = Vector3.one;
                shopItemIconT.localRotation = t.localRotation;

                _shopItemIconList.Add(shopItemIconInfo);
            }
        }

        for (int i = 0; i < _shopItemIconList.Count; i++)
        {
            ShopItemIconInfo shopItemIcon = _shopItemIconList[i];
            if (i >= _curShop.ItemList.Count)
            {
                shopItemIcon.gameObject.SetActive(false);
            }
            else
            {
                ShopItemInfo shopItemInfo = _curShop.ItemList[i];

                shopItemIcon.gameObject.SetActive(true);
                // Each icon is renamed to its list position before SetShopItem binds it to the
                // item at that position.
                shopItemIcon.name = i.ToString();
                shopItemIcon.SetShopItem(shopType, shopItemInfo);
            }
        }

        shopItemGrid.Reposition();

        // The countdown text here uses language string 44, while the per-tick updates use 3701.
        refreshLabel.text = string.Format(LanUtil.GetLanStr(44), _curShop.RefreshCD.TimeToString2());

        // A DiscountNum of 10000 or more hides the marker. Below that, the value is scaled by
        // 0.001 overall, so 8000 is shown as 8 through string 3706.
        if (_curShop.DiscountNum >= 10000)
        {
            discountSpr.gameObject.SetActive(false);
        }
        else
        {
            discountSpr.gameObject.SetActive(true);
            discountText.text =
                string.Format(LanUtil.GetLanStr(3706), (_curShop.DiscountNum * 0.0001f) * 10);
        }

        // The refresh-cost widgets are redrawn last, after _curShop has been replaced.
        OnShopRefreshStateChanged(this.shopType);
    }

    private void UpdateShopItem(ShopItemInfo shopItemInfo)
    {
        // Icons are matched by their Index, not by list position. The first match is rebound, and
        // an item with no matching icon changes nothing.
        for (int i = 0; i < _shopItemIconList.Count; i++)
        {
            ShopItemIconInfo shopItemIcon = _shopItemIconList[i];
            if (shopItemIcon.Index == shopItemInfo.Index)
            {
                shopItemIcon.SetShopItem(this.shopType, shopItemInfo);
                break;
            }
        }
    }

    #region 按钮事件
    /// <summary>
    /// 强制刷新商店
    /// </summary>
    public void ForceRefreshShop()
    {
        // A free refresh is requested at once. Otherwise a RefreshCD of 60 or less shows notice
        // 3707 and sends nothing. Above that, with soul refresh disabled the request needs
        // CanForceRefreshShop for items. With it enabled the request needs CanForceRefreshShop
        // with RefreshShopType.None, and failing that the recharge-soul notice is shown.
        if (_curShop == null)
        {
            return;
        }

        ShopMgr shopMgr = Singleton<GameManager>.Instance.Shop;
        if (_curShop.IsFreeRefresh)
        {
            shopMgr.ReqRefreshShop(shopType);
        }
        else
        {
            if (_curShop.RefreshCD <= 60f)
            {
                sellOutPopNotice.Open(false, LanUtil.GetLanStr(3707), null);
            }
            else
            {
                //手动刷新道具物品
                if (!_curShop.IsEnableSoulRefresh)
                {
                    bool isEnough = shopMgr.CanForceRefreshShop(shopType, RefreshShopType.Item);
                    if (isEnough)
                    {
                        shopMgr.ReqRefreshShop(shopType);
                    }
                    else
                    {
                        // The shortage text depends on the shop type: 6527 for Puyuan, 6528 for
                        // Arena and SoulTrial, 6571 for Ranking, 101238 for WorldBoss, and 6529
                        // for any other shop.
                        string noticeText = string.Empty;
                        if (shopType == ShopType.PuyuanShop)
                        {
                            noticeText = LanUtil.GetLanStr(6527); //刷新道具不足，无法刷新商店
                        }else if (shopType == ShopType.ArenaShop || shopType == ShopType.SoulTrialShop)
                        {
                            noticeText = LanUtil.GetLanStr(6528);
                        }else if (shopType == ShopType.RankingShop)
                        {
                            noticeText = LanUtil.GetLanStr(6571);
                        }
                        else if (shopType == ShopType.WorldBossShop)
                        {
                            noticeText = LanUtil.GetLanStr(101238);
                        }
                        else
                        {
                            noticeText = LanUtil.GetLanStr(6529);
                        }

                        Singleton<AlertMgr>.Instance.OpenSimpleTips(noticeText, null);
                    }
                }
                else //手动刷新道具不足需要手动刷新魂值
                {
                    bool enableRefreshBySoul = shopMgr.CanForceRefreshShop(shopType, RefreshShopType.None);
                    if (!enableRefreshBySoul)
                    {
                        Singleton<AlertMgr>.Instance.NoticeRechargeSoul();
                    }
                    else
                    {
                        shopMgr.ReqRefreshShop(shopType);
                    }
                }
            }
        }
    }
    #endregion

    public void OnOpenMainPanel()
    {
        // Nothing happens when no main-scene UI manager exists.
        MainSceneUIManager mainSceneUIManager = SceneSingleton<MainSceneUIManager>.Instance;
        if (mainSceneUIManager != null)
        {
            mainSceneUIManager.ClosePanel(PanelType.ShopPanel);
        }
    }

    public void OnBack()
    {
        // If a previous panel is recorded, the shop closes and that panel is reopened. Otherwise
        // the shop is closed through the main-scene UI manager.
        if (_openClosePanel.PrePanel != null)
        {
            _openClosePanel.Close(false);
            Singleton<UIManager>.Instance.OpenPrePanel(_openClosePanel, false, null);
        }
        else
        {
            OnOpenMainPanel();
        }
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="itemInfo"></param>
    public void BuyItem(ShopItemInfo itemInfo)
    {
        ShopMgr shopMgr = Singleton<GameManager>.Instance.Shop;
        // Only eligibility is checked here. NotExist is ignored silently, SellOut shows the shop's
        // sold-out notice, and any other result opens BuyItemPanel with the shop item id, index
        // and shop type. The purchase itself is not sent from this method.
        CheckBuyResult res = shopMgr.CanBuyItem(shopType, itemInfo.Index);
        if (res == CheckBuyResult.NotExist)
        {
            return;
        }

        if (res == CheckBuyResult.SellOut)
        {
            sellOutPopNotice.Open(false, LanUtil.GetLanStr(ShopMgr.GetSellOutNoticeText(shopType)), null);
            return;
        }

        //打开确认界面
        Singleton<UIManager>.Instance.OpenPanel(PanelType.BuyItemPanel,
            false,
            new BuyItemInfo(SystemType.Shop, itemInfo.ShopItemId, itemInfo.Index, shopType), null);
        
    }
}
