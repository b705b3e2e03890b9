// The recharge, shop and lottery area's panels and main-screen systems.
using System.Collections.Generic;

public static partial class Boot
{
    static partial void AddRechargePanels(List<UIManager.PanelPrefabConfig> list)
    {
        // The shop prefab shows the general shop.
        UnityEngine.Resources.PrefabBuilders["ShopPanel"] = go =>
        {
            ShopPanel shop = go.GetComponent<ShopPanel>();
            shop.shopType = ShopType.PuyuanShop;
            // The slot template is the grid's first slot.
            shop.templateShopItem.transform.SetParent(shop.shopItemGrid.transform, false);
            // The paid refresh's cost and the discount's text sit in the parts the panel shows and hides.
            Nest(shop.notFreeRefreshObj, shop.forceRefreshSpr, shop.forceRefreshInfoLabel);
            Nest(shop.discountSpr.gameObject, shop.discountText);
            EventDelegate.Add(Button(go, "refreshBtn").onClick, shop.ForceRefreshShop);
        };
        // The buttons and bars the prefabs wire in the inspector.
        UnityEngine.Resources.PrefabBuilders["BuyTipsPanel"] = go =>
        {
            BuyTipsPanel tips = go.GetComponent<BuyTipsPanel>();
            EventDelegate.Add(tips.progressBar.onChange, tips.ChangeLabel);
        };
        // The rank panel finds its rank-type buttons and dates by path in each left box.
        UnityEngine.Resources.PrefabBuilders["RechargeRankPanel"] = go =>
        {
            RechargeRankPanel rank = go.GetComponent<RechargeRankPanel>();
            foreach (UnityEngine.GameObject box in new UnityEngine.GameObject[] { rank.leftBox1, rank.leftBox2 })
            {
                foreach (string button in new string[] { "LeftButtonBox/RankBox", "LeftButtonBox/RankBox1" })
                {
                    ChildAt(box, button).AddComponent<UIButton>();
                    ChildAt(box, button + "/Label").AddComponent<UILabel>();
                }
                foreach (string label in new string[] { "TimeBox/StartTime", "TimeBox/EndTime", "TimeBox/Countdown" })
                {
                    ChildAt(box, label).AddComponent<UILabel>();
                }
            }
            // The full list, over the panel: its rows (a hidden template row, copied for each
            // ranked player) and close button.
            rank.rankListOpenClose.panelGroup = PanelGroup.Popup;
            RechargeRankListItem rankList = rank.rankListOpenClose.gameObject.AddComponent<RechargeRankListItem>();
            rankList.rechargePanel = rank;
            rankList.rankContent = Child(rankList.transform, "rankContent").AddComponent<UIWrapContent>();
            UnityEngine.GameObject row = Child(rankList.rankContent.transform, "RechargeRankItem");
            UnityEngine.Resources.Carry(row, typeof(RechargeRankItem));
            row.SetActive(false);
            EventDelegate.Add(Button(rankList.gameObject, "closeBtn").onClick, rank.rankListOpenClose.ClosePanel);
        };
        UnityEngine.Resources.PrefabBuilders["LotteryPanel"] = go =>
        {
            LotteryPanel lottery = go.GetComponent<LotteryPanel>();
            lottery.soulEffect.effect = "LotterySoulEffect";
            lottery.soulTenEffect.effect = "LotterySoulTenEffect";
            lottery.specialEffect.effect = "LotterySpecialEffect";
            Nest(lottery.goldTenDiscountObj, lottery.labGoldTenDiscount);
            Nest(lottery.soulTenDiscountObj, lottery.labSoulTenDiscount);
            Nameless(lottery.goldSpecCharacterPortrait);
            Nest(lottery.goldSpecCharacter, lottery.goldSpecCharacterPortrait);
        };
        // A day's title button carries the title it previews; the title's and the knife skin's
        // widgets sit in the parts the day shows for them.
        UnityEngine.Resources.PrefabBuilders["NewChrageDayPanel"] = go =>
        {
            newContinueChargeDayItem day = go.GetComponent<NewChrageDayPanel>().templateRewardItem;
            day.rewardedEffect.effect = "RewardedEffect";
            day.titleBtn.gameObject.AddComponent<TitleItemInfo>();
            Nest(day.title, day.titleNameicon, day.titleBtn);
            Nest(day.knife, day.knifeSprite, day.knifeNameLabel);
            // The reward icon is the hidden template that each reward copies.
            day.rewardIcon.gameObject.SetActive(false);
        };
        // The tab strips hold one tab each, the template of the others; the sub panels are the
        // event panels of the kinds its events show, each with its row.
        UnityEngine.Resources.PrefabBuilders["RechargeBigGiftPanel"] = go =>
        {
            RechargeBigGiftPanel bigGift = go.GetComponent<RechargeBigGiftPanel>();
            UnityEngine.Resources.Placeholder("CampMainTabItem").transform.SetParent(bigGift.mainTab.gridTab.transform, false);
            UnityEngine.Resources.Placeholder("CampSubTabItem").transform.SetParent(bigGift.subTab.gridTab.transform, false);
            foreach (CampBasePanel blank in bigGift.campSubPanelList)
            {
                UnityEngine.Object.DestroyImmediate(blank.gameObject);
            }
            CampExchangePanel exchange = CampSubPanel<CampExchangePanel>(go);
            exchange.campVoItem = CampRow<CampExchangeVoItem>(exchange.campVoItem);
            CampCharViewRewardPanel charView = CampSubPanel<CampCharViewRewardPanel>(go);
            charView.campVoItem = CampRow<CampCharViewRewardVoItem>(charView.campVoItem);
            bigGift.campSubPanelList = new CampBasePanel[] { CampSubPanel<CampAnnouncementPanel>(go), exchange, charView };
        };
        // A day's VIP labels sit in its VIP tag.
        UnityEngine.Resources.PrefabBuilders["SignPanel"] = go =>
        {
            SignDayItem day = go.GetComponent<SignPanel>().dayTemplate;
            Nest(day.vipTagObj, day.labVipLv, day.labVipRewardMultiply);
        };
        // Each exchange's count sits in its part.
        UnityEngine.Resources.PrefabBuilders["ExchangePanel"] = go =>
        {
            ExchangePanel exchange = go.GetComponent<ExchangePanel>();
            Nest(exchange.moneyObj, exchange.moneyExchangeCount);
            Nest(exchange.energyObj, exchange.energyExchangeCount);
        };
        UnityEngine.Resources.PrefabBuilders["VipGiftPanel"] = go =>
        {
            VipGiftPanel gift = go.GetComponent<VipGiftPanel>();
            EventDelegate.Add(gift.getGiftBtn.onClick, gift.OnGetGift);
        };
        list.Add(PanelConfig(PanelType.ReChargeSoulPanel, "ReChargeSoulPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.BuyItemPanel, "BuyItemPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.BuyTipsPanel, "BuyTipsPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.ExchangePanel, "ExchangePanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.LotteryPanel, "LotteryPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.LotteryRewardPanel, "LotteryRewardPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.RechargeRankPanel, "RechargeRankPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.RechargeBigGiftPanel, "RechargeBigGiftPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.NewChrageDayPanel, "NewChrageDayPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.VipPanel, "VipPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.VipGiftPanel, "VipGiftPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.SignPanel, "SignPanel", UIGroupType.Main));
        list.Add(PanelConfig(PanelType.RewardPanel, "RewardPanel", UIGroupType.Main));
        // The panel's own title, which a claim that names none shows.
        UnityEngine.Resources.PrefabBuilders["RewardPanel"] = go => go.GetComponent<RewardPanel>().labTitle.text = "Rewards";
        // The mask that holds input while a lottery or reward effect plays, or the login screen
        // waits to log in through the channel SDK.
        list.Add(PanelConfig(PanelType.InputMaskPanel, "InputMaskPanel", UIGroupType.GlobalShared));
    }

    /// <summary>An event sub panel of a prefab: a part with its own OpenClosePanel, shown over the panel.</summary>
    private static T CampSubPanel<T>(UnityEngine.GameObject parent) where T : CampBasePanel
    {
        UnityEngine.Resources.PrefabComponents[typeof(T).Name] = new System.Type[] { typeof(OpenClosePanel) };
        UnityEngine.GameObject go = UnityEngine.Resources.Placeholder(typeof(T).Name);
        go.transform.SetParent(parent.transform, false);
        go.GetComponent<OpenClosePanel>().panelGroup = PanelGroup.Popup;
        return go.GetComponent<T>();
    }

    /// <summary>The row of the kind a sub panel shows, in place of the blank base row.</summary>
    private static T CampRow<T>(CampBaseItem blank) where T : CampBaseItem
    {
        UnityEngine.GameObject go = blank.gameObject;
        UnityEngine.Object.DestroyImmediate(blank);
        return (T)UnityEngine.Resources.Carry(go, typeof(T));
    }

    /// <summary>The object at the path under the root, made with its parents where missing.</summary>
    private static UnityEngine.GameObject ChildAt(UnityEngine.GameObject root, string path)
    {
        UnityEngine.Transform t = root.transform;
        foreach (string name in path.Split('/'))
        {
            UnityEngine.Transform child = t.Find(name);
            t = child != null ? child : Child(t, name).transform;
        }
        return t.gameObject;
    }

    private static UIButton Button(UnityEngine.GameObject panel, string name)
    {
        return Child(panel.transform, name).AddComponent<UIButton>();
    }

    static partial void AddRechargeSystems(List<SystemItem> systems)
    {
        systems.Add(MainScreenSystem(SystemType.Shop, PanelType.ShopPanel));
        systems.Add(MainScreenSystem(SystemType.Recharge, PanelType.ReChargeSoulPanel));
        // The timed VIP offers' entrance: they are sold in the top-up store.
        systems.Add(MainScreenSystem(SystemType.VipRechargeCommodity, PanelType.ReChargeSoulPanel));
        systems.Add(MainScreenSystem(SystemType.Lottery, PanelType.LotteryPanel));
        systems.Add(MainScreenSystem(SystemType.RechargeRank, PanelType.RechargeRankPanel));
        systems.Add(MainScreenSystem(SystemType.ChrageActivve, PanelType.RechargeBigGiftPanel));
        systems.Add(MainScreenSystem(SystemType.NewContinueChargeDay, PanelType.NewChrageDayPanel));
        systems.Add(MainScreenSystem(SystemType.Vip, PanelType.VipPanel));
        systems.Add(MainScreenSystem(SystemType.Sign, PanelType.SignPanel));
    }
}
