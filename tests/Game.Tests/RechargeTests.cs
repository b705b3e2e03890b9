using System;
using UnityEngine;
using Xunit;

// The top-up store, bingo, VIP offers, tickets, lottery, ranks, events, VIP gifts, shop,
// exchange and sign-in, each reached from the main screen and answered by the game-server stand-in.
public class RechargeTests : IDisposable
{
    /// <summary>
    /// The trailing slash lets a system's button name be appended directly; the grid object itself
    /// is found by trimming it off again.
    /// </summary>
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    /// <summary>
    /// Panels open as "(Clone)" children of this root, so every panel path passed to Click, Text
    /// and Shown is relative to it.
    /// </summary>
    private const string PANELS = "UI Root/UI Root Main(Clone)/";

    /// <summary>
    /// The tester's server-side record, set by Start; tests that never call Start, such as the
    /// platform-pay one, leave it null and look up their own player.
    /// </summary>
    private GameServer.Player _player;

    /// <summary>
    /// UserName is set on the type itself, so without this reset the platform test's "voicer" would
    /// carry into later tests in the same process; Stop must still run last, since it also asserts
    /// that no exception was logged.
    /// </summary>
    public void Dispose()
    {
        Sdk.SDKManager.UserName = "player";
        GameRun.Stop();
    }

    private static GameManager Game
    {
        get { return Singleton<GameManager>.Instance; }
    }

    /// <summary>Boots, logs the tester in and waits for the main screen and the server's pushes.</summary>
    private void Start()
    {
        // Unlike GameRun.Boot this passes no data root, so the default data is used and the normal
        // login screen appears.
        Boot.Start();
        GameRun.LoginAs("tester", "123456");
        // Both the Sign button and the main UI root must exist; waiting for only one could let a
        // test click before the main screen is built.
        GameRun.Until(() => GameObject.Find(GRID + "Sign") != null && GameObject.Find("UI Root/UI Root Main(Clone)") != null, "the main screen");
        _player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
    }

    /// <summary>Clicks the system's button and waits for its panel.</summary>
    private static T Open<T>(string system, string panel) where T : Component
    {
        // Run returns null when the click was carried out, so a non-null value fails the test with
        // the command's own message.
        Assert.Null(GameRun.Run("click " + GRID + system));
        GameRun.Until(() => GameRun.IsOpened(PANELS + panel + "(Clone)"), panel);
        // Only called after the wait above, so Find has the opened panel to return.
        return GameObject.Find(PANELS + panel + "(Clone)").GetComponent<T>();
    }

    private static void Click(string path)
    {
        Assert.Null(GameRun.Run("click " + PANELS + path));
    }

    /// <summary>
    /// Throws when the path is missing, because Find's null is dereferenced; conditions on optional
    /// rows test Shown first and use &amp;&amp; so Text is not reached.
    /// </summary>
    private static string Text(string path)
    {
        return GameObject.Find(PANELS + path).GetComponent<UILabel>().text;
    }

    private static bool Shown(string path)
    {
        // Only tells whether the object is found; unlike GameRun.IsOpened it ignores any open
        // state of a panel.
        return GameObject.Find(PANELS + path) != null;
    }

    private static string Notice()
    {
        // The alert lives under the shared UI root, not under PANELS, so its full path is spelled
        // out here.
        return GameObject.Find("UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/labItemNotice").GetComponent<UILabel>().text;
    }

    /// <summary>
    /// Boots from a fresh temporary data root, so the platform config written below is the only one
    /// the game reads.
    /// </summary>
    [Fact]
    public void J58_CatalogBuysWithSoulAndPlatformPayStaysUnpaid()
    {
        // Platform pay runs in the channel SDK (the Default channel adds no connector).
        string data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(data, "persistent", "Config"));
        // With this file in the data root the game takes the platform login path, which is why the
        // test then waits for PlatformLoginSuccess instead of calling LoginAs.
        System.IO.File.WriteAllText(System.IO.Path.Combine(data, "persistent", "Config", "PlatformConfig.txt"), "SDK");
        Sdk.SDKManager.UserName = "voicer";
        Boot.Start(null, data);
        // The start button is clicked only once both hold: the login state and more than 4 s of
        // real time since start.
        GameRun.Until(() => GameRun.Login.State == LoginState.PlatformLoginSuccess && Time.realtimeSinceStartup > 4f, "the platform login");
        Assert.Null(GameRun.Run("click " + GameRun.PLATFORM_LOGIN_PANEL + "startGameBtnPlatform"));
        GameRun.Until(() => GameObject.Find(GRID + "Recharge") != null && GameObject.Find("UI Root/UI Root Main(Clone)") != null, "the main screen");
        // The platform account is stored under this derived name, not the SDK user name as set
        // above.
        GameServer.Player player = Boot.Server.World.FindAccount("voicer@1").FindPlayer(37);
        // The soul is set on the server and then awaited on the client, so the panel opened next
        // already shows 300.
        Boot.Server.World.SetSoul(player, 300);
        GameRun.Until(() => Game.MainPlayer.PlayerInfo.Soul == 300, "the soul");
        Open<ReChargeSoulPanel>("Recharge", "ReChargeSoulPanel");
        Assert.Equal("300", Text("ReChargeSoulPanel(Clone)/soulLabel"));
        // The row begins with the commodity id, then 50, which the buy takes off the soul (300 to
        // 250), then the count bought out of 3.
        Assert.StartsWith("101 50 0/3", Text("ReChargeSoulPanel(Clone)/commodityGrid/101"));

        Click("ReChargeSoulPanel(Clone)/commodityGrid/101");
        GameRun.Until(() => Text("ReChargeSoulPanel(Clone)/soulLabel") == "250", "the soul paid");
        GameRun.Until(() => Text("ReChargeSoulPanel(Clone)/commodityGrid/101").StartsWith("101 50 1/3"), "the buy count");
        // Checked on the server's item map: the buy credited 5 of this item.
        Assert.Equal(5, player.Items[2001]);

        // The SDK stand-in's pay answers unpaid, so nothing is credited.
        Click("ReChargeSoulPanel(Clone)/commodityGrid/102");
        // A fixed 30 frames replaces Until here, since the expected outcome is that nothing
        // changes and there is no condition to wait for.
        GameRun.Frames(30);
        Assert.Contains(Sdk.SDKManager.Calls, c => c.StartsWith("Pay 600 102 1 "));
        // No buy count is recorded on the server for 102 and the soul stays at 250, so the unpaid
        // platform pay changed neither.
        Assert.False(player.CommodityBuyTimes.ContainsKey(102));
        Assert.Equal(250, player.Soul);
        Assert.StartsWith("102 6 0/0", Text("ReChargeSoulPanel(Clone)/commodityGrid/102"));
    }

    /// <summary>
    /// Calls the manager's report of a completed platform pay directly, as a client would send it,
    /// and checks what the server does with it.
    /// </summary>
    [Fact]
    public void PlatformPayReportedByTheClientIsNotCredited()
    {
        Start();
        // Nullable so Until can tell "no reply yet" from a reply whose isSuccess is false; the
        // event fires for a failed reply too.
        RechargeResult? result = null;
        Game.RechargeMgr.OnRechargeSuccessEvent += r => result = r;
        Game.RechargeMgr.ReqRechargeTencentSuccess("openid", "key", "token", 102, "6", "1", "pf", "pfkey", 0);
        GameRun.Until(() => result.HasValue, "the recharge reply");
        Assert.False(result.Value.isSuccess);
        Assert.False(_player.CommodityBuyTimes.ContainsKey(102));
        Assert.Equal(600, _player.RechargeTotal);
    }

    /// <summary>
    /// Uses the one bingo the tester's VIP level allows, then checks that a second is refused
    /// locally and that the next buy pays the raised ratio.
    /// </summary>
    [Fact]
    public void J59_SoulBingoRaisesTheRatioUntilTheVipTimesAreUsed()
    {
        Start();
        Open<ReChargeSoulPanel>("Recharge", "ReChargeSoulPanel");
        // Before any bingo the label reads x0 with one of one times left.
        Assert.Equal("x0 1/1", Text("ReChargeSoulPanel(Clone)/bingoLabel"));
        Click("ReChargeSoulPanel(Clone)/bingoBtn");
        GameRun.Until(() => Game.RechargeMgr.BingoCount == 1, "the bingo");
        Assert.Equal(1, _player.BingoCount);
        // The ratio is only bounded from below; the exact value is taken from MaxBaseRewardRatio
        // wherever a number is needed.
        Assert.True(Game.RechargeMgr.CurBaseRewardRatio >= 1.5f);
        Assert.Equal(Game.RechargeMgr.MaxBaseRewardRatio, Game.RechargeMgr.GetNormalCommodity(101).BaseRewardRatio);

        // The VIP times are used: the tip says so in the game's text, and nothing is sent.
        Click("ReChargeSoulPanel(Clone)/bingoBtn");
        GameRun.Until(() => Singleton<UIManager>.Instance.IsPanelOpend(PanelType.AlertMessage), "the tip");
        Assert.Equal("No bingo left: a higher VIP level gives more", Notice());
        // Exactly one bingo request reached the server, so the refused second click sent nothing.
        Assert.Single(Boot.Server.Received.FindAll(m => m is ReqRechargeSoulBingoMessage));
        Click("ReChargeSoulPanel(Clone)/commodityGrid/101");
        // The base reward and, once, the extra of the bingo ratio.
        int expected = 5 + (int)Math.Round(5 * (Game.RechargeMgr.MaxBaseRewardRatio - 1));
        // Read on the client's item manager; with MaxBaseRewardRatio of 2.0 the expectation is 5 +
        // round(5 × 1.0) = 10.
        GameRun.Until(() => Game.ItemMgr.GetItemCount(2001) == expected, "the reward with the bingo extra");
    }

    /// <summary>
    /// Two timed offers start at different lengths; the short one disappears when its countdown
    /// ends while the longer one stays buyable.
    /// </summary>
    [Fact]
    public void J60_TimedVipOffersCountDownAndExpire()
    {
        Start();
        GameRun.Until(() => GameObject.Find(GRID + "VipRechargeCommodity") != null, "the VIP offers' button");
        Open<ReChargeSoulPanel>("VipRechargeCommodity", "ReChargeSoulPanel");
        const string ROWS = "ReChargeSoulPanel(Clone)/commodityGrid/";
        GameRun.Until(() => Text(ROWS + "202").EndsWith(" 00:00:02"), "the short offer's countdown");
        Assert.EndsWith(" 00:59:59", Text(ROWS + "201"));
        GameRun.Until(() => !Shown(ROWS + "202"), "the short offer to expire");
        // Matching only "00:59:5" allows for the seconds that passed while the short offer ran
        // out.
        Assert.StartsWith("201 100 0/1 x1 00:59:5", Text(ROWS + "201"));
        // The manager's on-sale list has dropped the expired offer as well as the row.
        Assert.Equal(new[] { 201 }, Game.RechargeMgr.OnSellVipRecommend.ConvertAll(o => o.CommodityId));
        Assert.NotNull(GameObject.Find(GRID + "VipRechargeCommodity"));

        // A bought offer counts as bought once of once.
        Click(ROWS + "201");
        GameRun.Until(() => Text(ROWS + "201").StartsWith("201 100 1/1"), "the offer bought");
        // The 100 in the row's text is taken off the tester's soul, 300 down to 200.
        Assert.Equal(200, _player.Soul);
    }

    /// <summary>
    /// The first soul click uses the free draw; once NextSoulCD is above zero, the next click opens
    /// the ticket offer instead.
    /// </summary>
    [Fact]
    public void J61_BuyTicketsForTheAmountAndNotWithoutSoul()
    {
        // Past the free soul draw, the lottery's soul button offers tickets to buy.
        Start();
        Open<LotteryPanel>("Lottery", "LotteryPanel");
        // The soul button does nothing useful until the resource update has finished.
        GameRun.Until(() => GameSubPackManager.Instance.AllResourceUpdateSuccessed, "the resource update");
        Click("LotteryPanel(Clone)/btnSoul");
        GameRun.Until(() => Game.Lottery.NextSoulCD > 0f, "the free soul draw");
        Click("LotteryPanel(Clone)/btnSoul");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "BuyTipsPanel(Clone)"), "the buy tips");
        Click("BuyTipsPanel(Clone)/plusBtn");
        // One press of plus raises the count to two tickets, priced 200 in total; after the buy
        // the server holds 300 − 200 = 100 soul.
        Assert.Equal("200", Text("BuyTipsPanel(Clone)/moneyCountLabel"));
        Click("BuyTipsPanel(Clone)/buyBtn");
        GameRun.Until(() => Game.ItemMgr.GetItemCount((int)TicketType.Normal) == 2, "the tickets");
        Assert.Equal(100, _player.Soul);

        // Opens the buy tips for the special ticket directly rather than through a screen button.
        ItemIconInfo.ShowTipsPanel(ItemTipsType.BuyTips, (int)TicketType.Special);
        GameRun.Until(() => GameRun.IsOpened(PANELS + "BuyTipsPanel(Clone)"), "the buy tips again");
        Click("BuyTipsPanel(Clone)/buyBtn");
        GameRun.Frames(30);
        // With 100 soul the buy is refused by an alert; the server's soul and special-ticket count
        // stay as they were.
        Assert.True(Singleton<UIManager>.Instance.IsPanelOpend(PanelType.AlertMessage));
        Assert.Equal(100, _player.Soul);
        Assert.Equal(2, _player.Items[(int)TicketType.Special]);
    }

    /// <summary>
    /// Walks gold, soul and special draws in order, since each step depends on the cooldowns and
    /// counts the one before left.
    /// </summary>
    [Fact]
    public void J62_GoldSoulAndSpecialDrawsWithFreeDrawDiscountAndDailyLimit()
    {
        // The panel's soul and special draws wait for the sub-package build's full resource update.
        Start();
        Open<LotteryPanel>("Lottery", "LotteryPanel");
        LotteryMgr lottery = Game.Lottery;
        Click("LotteryPanel(Clone)/btnGold");
        // The first gold click is free: FreeCount drops to 4 and the cooldown starts above 500.
        GameRun.Until(() => lottery.FreeCount == 4, "the free draw");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "LotteryRewardPanel(Clone)"), "the reward panel");
        Assert.True(lottery.NextGoldCD > 500f);
        Assert.Equal(StartLotteryResult.Success, lottery.StartLottery(LotteryType.Gold));
        GameRun.Until(() => _player.GoldDraws == 2, "the paid draw");
        // The second gold draw is paid, taking the tester's 5000 gold down by 1000.
        Assert.Equal(4000, _player.Gold);

        // Ten gold draws cost 9000 at 80% by the discount event.
        Assert.Equal(7200, lottery.GetCostInfo(LotteryType.TenGold).cost);
        Assert.Equal("8 off", Text("LotteryPanel(Clone)/goldTenDiscountObj/labGoldTenDiscount"));
        GameRun.Until(() => GameSubPackManager.Instance.AllResourceUpdateSuccessed, "the resource update");
        Click("LotteryPanel(Clone)/btnSoul");
        GameRun.Until(() => _player.SoulDraws == 1, "the free soul draw");
        GameRun.Until(() => lottery.NextSoulCD > 0f, "the soul cooldown");
        // With the free draw used and no soul spent, the single soul draw is refused as NotSoul
        // rather than offered.
        Assert.Equal(StartLotteryResult.NotSoul, lottery.CanStartLottery(LotteryType.Soul));
        Click("LotteryPanel(Clone)/btnSoulTen");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "BuyTipsPanel(Clone)"), "the ticket offer");

        Click("LotteryPanel(Clone)/btnSpecial");
        // Special draws are clicked until the manager reports the daily limit, after which the
        // item counts are read.
        GameRun.Until(() => lottery.CanStartLottery(LotteryType.Special) == StartLotteryResult.TodayTimesLimit, "the daily limit");
        Assert.Equal(10, Game.ItemMgr.GetItemCount(2003));
        Assert.Equal(1, Game.ItemMgr.GetItemCount((int)TicketType.Special));

        // Past the free draw's cooldown, on the game's clock that the stand-in keeps, it is free again.
        Engine.RunFrames((int)(lottery.NextGoldCD / Engine.FrameTime) + 20);
        // By this click the frames run above cover the cooldown: NextGoldCD divided by FrameTime,
        // cast down, plus 20 spare frames; a 600 cooldown at 0.1 per frame gives 6020 frames, with
        // no sleeps between them.
        Click("LotteryPanel(Clone)/btnGold");
        // The renewed free draw takes FreeCount from 4 to 3.
        GameRun.Until(() => lottery.FreeCount == 3, "the next free draw");
    }

    [Fact]
    public void J63_RechargeAndConsumeRanks()
    {
        // The rank text and rows are read only after the recharge rank's overall list has arrived.
        Start();
        Open<RechargeRankPanel>("RechargeRank", "RechargeRankPanel");
        RechargeRankMgr ranks = Game.RechargeRankMgr;
        GameRun.Until(() => ranks.GetRankInfoByType(RechargeRankMgr.RankType.Recharge).SumRank != null, "the rank list");
        // Nobody topped up today: one more enters the rank.
        Assert.Equal("Top up 1 to enter the rank", Text("RechargeRankPanel(Clone)/myRank"));
        // Switches the label and reward rows from today's rank to the overall one.
        Click("RechargeRankPanel(Clone)/allRankBtn");
        // Rival topped up 30 and the tester 6: 25 more climbs a place.
        Assert.Equal("Total rank 2, 25 more to climb", Text("RechargeRankPanel(Clone)/myRank"));
        Assert.Equal("Rival", Text("RechargeRankPanel(Clone)/rewardList0/playerLabel"));
        Assert.Equal("Tester", Text("RechargeRankPanel(Clone)/rewardList1/playerLabel"));

        // The full list: a row for each ranked player, a medal for the first three.
        Click("RechargeRankPanel(Clone)/RankContentBtn");
        const string LIST = "RechargeRankPanel(Clone)/rankListOpenClose/rankContent";
        GameRun.Until(() => Shown(LIST), "the full list");
        // Rows are read in child order as rank, name and medal sprite, so both order and content
        // are checked.
        Assert.Equal(new[] { "1 Rival ico_ranking_No1", "2 Tester ico_ranking_No2" },
            Array.ConvertAll(GameObject.Find(PANELS + LIST).GetComponentsInChildren<RechargeRankItem>(),
                r => r.labelRank.text + " " + r.labelPlayerName.text + " " + r.TopIcon.spriteName));
        Click("RechargeRankPanel(Clone)/rankListOpenClose/closeBtn");

        RechargeRankBean consume = ranks.GetRankInfoByType(RechargeRankMgr.RankType.Consume).SumRank;
        // A MyRank of 0 marks the tester as absent from the overall consume rank, which lists only
        // Rival.
        Assert.Equal(0, consume.MyRank);
        Assert.Equal(new[] { "Rival" }, consume.GetRankNameList());
        Click("RechargeRankPanel(Clone)/leftBox1/LeftButtonBox/RankBox1");
        Assert.Equal("Spend 1 to enter the rank", Text("RechargeRankPanel(Clone)/myRank"));

        // The tester spends today: today's consume rank of one name, after the overall top-up
        // rank of two, leaves the second row empty.
        lock (Boot.Server.World)
        {
            // Written straight into the server's record, so the client learns of it only from a
            // fresh rank request; hence the panel is closed and opened again below.
            _player.ConsumeToday = 5;
        }
        Singleton<UIManager>.Instance.ClosePanel(PanelType.RechargeRankPanel, true);
        Open<RechargeRankPanel>("RechargeRank", "RechargeRankPanel");
        // Waits until today's consume rank places the tester first before switching tabs.
        GameRun.Until(() => ranks.GetRankListByTypeAndShowType(RechargeRankMgr.RankType.Consume, RechargeRankMgr.ShowType.OneDay).MyRank == 1, "today's consume rank");
        Click("RechargeRankPanel(Clone)/leftBox1/LeftButtonBox/RankBox");
        Click("RechargeRankPanel(Clone)/allRankBtn");
        Assert.Equal("Tester", Text("RechargeRankPanel(Clone)/rewardList1/playerLabel"));
        Click("RechargeRankPanel(Clone)/leftBox1/LeftButtonBox/RankBox1");
        Assert.Equal(new[] { "Tester", "" }, new[] { Text("RechargeRankPanel(Clone)/rewardList0/playerLabel"), Text("RechargeRankPanel(Clone)/rewardList1/playerLabel") });
    }

    /// <summary>
    /// The campaign's tab opens a reward row whose button claims it; the claim is checked in the
    /// manager, the row's state and the item count.
    /// </summary>
    [Fact]
    public void J64_BigGiftCampaignOpensAndPaysItsClaim()
    {
        Start();
        Open<RechargeBigGiftPanel>("ChrageActivve", "RechargeBigGiftPanel");
        const string TAB = "RechargeBigGiftPanel(Clone)/mainTab/gridTab/CampMainTabItem(Clone)/";
        Assert.Equal("Big gift", Text(TAB + "labName"));
        // CanGetReward is true before the claim and is used again as the wait condition once it is
        // made.
        MainCampExtend camp = Game.CampSpecialMgr.GetMainCampByType(CampTypeExtend.RechargeLimit);
        Assert.True(Game.CampSpecialMgr.CanGetReward(camp));
        // The campaign's tab shows its reward row, whose button claims it.
        Click(TAB + "btn");
        const string ROW = "RechargeBigGiftPanel(Clone)/CampCharViewRewardPanel/campVoItem/";
        GameRun.Until(() => Shown(ROW + "btnGetReward") && Text(ROW + "labelRewardState") == "Claim", "the reward row");
        Click(ROW + "btnGetReward");
        GameRun.Until(() => !Game.CampSpecialMgr.CanGetReward(camp), "the claim");
        // The first entry of the campaign's list 1 is the claimed reward row.
        Assert.Equal(CampRewardState.Rewarded, camp.GetCampVoList(1)[0].RewardState);
        GameRun.Until(() => Game.ItemMgr.GetItemCount((int)TicketType.Special) == 3, "the reward");
    }

    /// <summary>
    /// Row indexes are zero-based while the titles count from one, so row 1 is "Day 2".
    /// </summary>
    [Fact]
    public void J65_ConsecutiveDayTopUpClaimAndStates()
    {
        Start();
        Open<NewChrageDayPanel>("NewContinueChargeDay", "NewChrageDayPanel");
        const string DAYS = "NewChrageDayPanel(Clone)/uiGrid/";
        Assert.Equal("Day 2", Text(DAYS + "1/titleLab"));
        // Rows show four states side by side: row 0 already claimed, row 1 claimable, row 2 with
        // guoqiBtn, row 3 with timeYuLan and no reward button.
        Assert.True(Shown(DAYS + "0/rewardedObj"));
        Assert.True(Shown(DAYS + "2/guoqiBtn"));
        Assert.True(Shown(DAYS + "3/timeYuLan"));
        Assert.False(Shown(DAYS + "3/rewardBtn"));

        Click(DAYS + "1/rewardBtn");
        GameRun.Until(() => Shown(DAYS + "1/rewardedObj"), "day 2 claimed");
        Assert.False(Shown(DAYS + "1/rewardBtn"));
        Assert.Equal(2, _player.Items[2002]);
        // The server stores the claim as this campaign entry's state in its integer form.
        Assert.Equal((int)CampRewardState.Rewarded, _player.CampStates[9202]);
        GameRun.Until(() => Singleton<UIManager>.Instance.IsPanelOpend(PanelType.RewardPanel), "the reward shown");
    }

    /// <summary>
    /// Claims VIP 1's gift through the panel, then shows that VIP 2's gift is out of reach both in
    /// the panel and by a direct request.
    /// </summary>
    [Fact]
    public void J66_VipGiftClaimedWhenTheLevelAllowsAndRefusedBelow()
    {
        Start();
        Open<VipPanel>("Vip", "VipPanel");
        Click("VipPanel(Clone)/levelGrid/1");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "VipGiftPanel(Clone)"), "the VIP gift");
        VipGiftPanel gift = GameObject.Find(PANELS + "VipGiftPanel(Clone)").GetComponent<VipGiftPanel>();
        Assert.True(gift.getGiftBtn.isEnabled);
        Click("VipGiftPanel(Clone)/getGiftBtn");
        GameRun.Until(() => Shown("VipGiftPanel(Clone)/receviedGiftObj"), "the gift claimed");
        Assert.Equal(2, _player.Items[(int)TicketType.Normal]);
        Assert.False(gift.getGiftBtn.isEnabled);

        Click("VipPanel(Clone)/levelGrid/2");
        GameRun.Until(() => Shown("VipGiftPanel(Clone)/waitGiftObj"), "the gift out of reach");
        Assert.False(gift.getGiftBtn.isEnabled);
        // Bypasses the disabled button by asking the manager directly; the server must still not
        // record gift 2.
        Game.VipMgr.ReqGetVipReward(2);
        GameRun.Frames(30);
        Assert.DoesNotContain(2, _player.VipGifts);
    }

    /// <summary>
    /// Refreshes go free, then by item, then by soul, then refused for lack of soul, before a slot
    /// is bought out.
    /// </summary>
    [Fact]
    public void J67_ShopGridRefreshesAndBuys()
    {
        Start();
        Open<ShopPanel>("Shop", "ShopPanel");
        GameRun.Until(() => Game.Shop.FindShopInfo(ShopType.PuyuanShop) != null, "the shop");
        ShopInfo info = Game.Shop.FindShopInfo(ShopType.PuyuanShop);
        Assert.Equal(2, info.ItemList.Count);
        Assert.True(info.IsFreeRefresh);

        Click("ShopPanel(Clone)/refreshBtn");
        GameRun.Until(() => !info.IsFreeRefresh, "the free refresh");
        Click("ShopPanel(Clone)/refreshBtn");
        // The second refresh spends the item down to 0 and leaves the soul at 300.
        GameRun.Until(() => Game.ItemMgr.GetItemCount(5203) == 0, "the refresh by item");
        Assert.Equal(300, _player.Soul);
        Click("ShopPanel(Clone)/refreshBtn");
        // The third refresh costs 20 soul: 300 to 280.
        GameRun.Until(() => _player.Soul == 280, "the refresh by soul");
        Boot.Server.World.SetSoul(_player, 10);
        GameRun.Until(() => Game.MainPlayer.PlayerInfo.Soul == 10, "the soul");
        Click("ShopPanel(Clone)/refreshBtn");
        GameRun.Until(() => Singleton<UIManager>.Instance.IsPanelOpend(PanelType.AlertMessage), "the recharge notice");
        // With only 10 soul the refresh is refused by a notice and the server's soul is unchanged.
        Assert.Equal(10, _player.Soul);

        Boot.Server.World.SetSoul(_player, 300);
        GameRun.Until(() => Game.MainPlayer.PlayerInfo.Soul == 300, "the soul back");
        ShopItemInfo slot = info.ItemList[0];
        Click("ShopPanel(Clone)/shopItemGrid/0/buyBtn");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "BuyItemPanel(Clone)"), "the buy panel");
        Click("BuyItemPanel(Clone)/buyBtn");
        // The slot is looked up again by its index in the shop info instead of through the earlier
        // object.
        GameRun.Until(() => info.GetItemByIndex(slot.Index).IsSellOut, "the slot sold out");
        Assert.Equal(CheckBuyResult.SellOut, Game.Shop.CanBuyItem(ShopType.PuyuanShop, slot.Index));
    }

    [Fact]
    public void ShopBuyShortOfGoldOffersTheExchangeAndSendsNothing()
    {
        // Spends all the tester's gold first, so a gold-priced shop slot cannot be afforded.
        Start();
        // Past the free gold draw, five paid ones spend the tester's 5000 gold.
        Assert.Equal(StartLotteryResult.Free, Game.Lottery.StartLottery(LotteryType.Gold));
        GameRun.Until(() => Game.Lottery.NextGoldCD > 0f, "the free draw");
        // The loop awaits 4000, 3000, 2000, 1000 and 0 gold on the client: five paid draws of 1000
        // each.
        for (int gold = 4000; gold >= 0; gold -= 1000)
        {
            Assert.Equal(StartLotteryResult.Success, Game.Lottery.StartLottery(LotteryType.Gold));
            GameRun.Until(() => Game.MainPlayer.PlayerInfo.Gold == gold, "a paid draw");
        }
        // The panel's toggles each ask for the shop, and each answer redraws the grid and closes an
        // open buy panel: a later request (for a shop the stand-in keeps none of) marks that they have
        // all reached the server, and the click waits for all their answers.
        int answers = 0;
        // Counts every shop-info answer the client handles, for the wait below.
        Game.Shop.OnShopInfoChangedEvent += type => ++answers;
        Open<ShopPanel>("Shop", "ShopPanel");
        Game.Shop.ReqShopInfo(ShopType.CharacterShop);
        Func<ShopType, Predicate<Message>> asked = type => m => m is ReqShopInfoMessage && ((ReqShopInfoMessage)m).ShopType == (int)type;
        // The CharacterShop request is sent after the panel's own requests, so once it is seen the
        // panel's PuyuanShop requests are all counted, and the click waits until each has its
        // answer.
        GameRun.Until(() => Boot.Server.Received.Exists(asked(ShopType.CharacterShop))
            && answers == Boot.Server.Received.FindAll(asked(ShopType.PuyuanShop)).Count, "the shop's answers");
        // Picks a slot whose price type is gold, so the shortage below is one of gold.
        ShopItemInfo slot = Game.Shop.FindShopInfo(ShopType.PuyuanShop).ItemList.Find(
            i => Game.Shop.FindShopBaseInfo(i.ShopItemId).PriceType == (int)CurrencyType.Gold);

        Click("ShopPanel(Clone)/shopItemGrid/" + slot.Index + "/buyBtn");
        GameRun.Until(() => GameRun.IsOpened(PANELS + "BuyItemPanel(Clone)"), "the buy panel");
        Click("BuyItemPanel(Clone)/buyBtn");
        GameRun.Until(() => Singleton<UIManager>.Instance.IsPanelOpend(PanelType.AlertMessage), "the gold notice");
        Assert.Equal("Not enough gold. Exchange soul for gold?", Notice());
        GameRun.Frames(30);
        // No buy request reached the server after 30 frames, and the slot is not sold out.
        Assert.DoesNotContain(Boot.Server.Received, m => m is ReqBuyShopItemMessage);
        Assert.False(slot.IsSellOut);
    }

    [Fact]
    public void J68_GoldExchangeUntilNoneAreLeft()
    {
        // The gold notice's yes button leads to the exchange; gold exchanges run out after two,
        // while the energy exchange is still allowed.
        Start();
        Open<LotteryPanel>("Lottery", "LotteryPanel");
        // Ten gold draws cost more gold than the tester has: the notice offers the exchange.
        Click("LotteryPanel(Clone)/btnGoldTen");
        GameRun.Until(() => Singleton<UIManager>.Instance.IsPanelOpend(PanelType.AlertMessage), "the gold notice");
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => GameRun.IsOpened(PANELS + "ExchangePanel(Clone)"), "the exchange");
        // Two gold exchanges are left before the first.
        Assert.Equal("2 exchanges left today", Text("ExchangePanel(Clone)/labChanceCount"));
        Click("ExchangePanel(Clone)/btnExchange");
        GameRun.Until(() => Text("ExchangePanel(Clone)/labChanceCount") == "1 exchanges left today", "the exchange");
        GameRun.Until(() => Game.MainPlayer.PlayerInfo.Gold == 7200, "the gold");
        // After the first exchange the client shows 7200 gold and the server 290 soul; the second
        // brings the gold to 10500.
        Assert.Equal(290, _player.Soul);
        Click("ExchangePanel(Clone)/btnExchange");
        GameRun.Until(() => Game.MainPlayer.PlayerInfo.Gold == 10500, "the second exchange");
        // With both gold exchanges used the request is refused locally as TimesNotEnough.
        Assert.Equal(ExchangeStatus.TimesNotEnough, Game.Exchange.ReqExchangeMsg(ExchangeType.ExchangeGold));
        Assert.Equal(ExchangeStatus.Success, Game.Exchange.ReqExchangeMsg(ExchangeType.ExchangePower));
        GameRun.Until(() => _player.EnergyExchanges == 1, "the energy exchange");
        // The energy exchange is granted: the server counts one and shows 60 health.
        Assert.Equal(60, _player.Health);
    }

    [Fact]
    public void LockedSystemButtonsLeaveNoGapInTheMainScreenGrid()
    {
        Start();
        // Pet, Discovery and Escort are locked at level 12: the others stand in consecutive cells.
        Assert.Null(GameObject.Find(GRID + "Pet"));
        // GRID without its trailing slash names the grid object itself.
        UIGrid grid = GameObject.Find(GRID.TrimEnd('/')).GetComponent<UIGrid>();
        System.Collections.Generic.List<Transform> buttons = grid.GetChildList();
        for (int i = 0; i < buttons.Count; ++i)
        {
            // Each remaining button sits at cellWidth times its index, so a missing locked button
            // leaves no gap; with a width of 100 the third sits at 200.
            Assert.Equal(grid.cellWidth * i, buttons[i].localPosition.x);
        }
    }

    [Fact]
    public void J69_SignInTodayAndSeeItMarked()
    {
        // Day 1 is shown signed and day 2 as the next, before today's sign-in moves the mark.
        Start();
        Open<SignPanel>("Sign", "SignPanel");
        Assert.True(Shown("SignPanel(Clone)/dayGrid/1/imgSigned"));
        Assert.True(Shown("SignPanel(Clone)/dayGrid/2/imgNextSign"));
        Click("SignPanel(Clone)/signBtn");
        GameRun.Until(() => Shown("SignPanel(Clone)/dayGrid/2/imgSigned"), "today marked");
        Assert.False(Shown("SignPanel(Clone)/dayGrid/2/imgNextSign"));
        // After signing, the server counts two signed days and holds 2 of the day's reward item.
        Assert.Equal(2, _player.SignedDays);
        // Day 2's reward is doubled from VIP 1, the tester's level.
        Assert.Equal("VIP1", Text("SignPanel(Clone)/dayGrid/2/vipTagObj/labVipLv"));
        // Only day 2 carries the VIP tag; day 1 has none.
        Assert.False(Shown("SignPanel(Clone)/dayGrid/1/vipTagObj"));
        Assert.Equal(2, _player.Items[2002]);
        // A day's click shows its reward's tip, whose link row in the link grid names the source.
        Click("SignPanel(Clone)/dayGrid/1");
        // Clicking a day opens that reward's simple tip, whose first link row names the system it
        // comes from.
        GameRun.Until(() => GameRun.IsOpened(PANELS + "SimpleItemTipsPanel(Clone)"), "the day's tip");
        Assert.Equal("Swordsman", Text("SimpleItemTipsPanel(Clone)/labItemName"));
        Assert.Equal("Lottery", Text("SimpleItemTipsPanel(Clone)/gridLink/linkTemplate(Clone)/labSystemName"));
    }
}
