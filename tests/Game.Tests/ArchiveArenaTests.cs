/*
 * End-to-end xUnit tests that boot the game client against a local game server, drive its UI by
 * object paths, and check both the labels on screen and the server's record of the player. Each
 * test starts with EnterMainScreen. It logs in, waits for the main screen and returns the
 * server-side player, so a test can change server state directly and watch the client follow. UI
 * actions go through GameRun.Run commands, whose reply each test expects to be null, and
 * GameRun.Until waits on a condition with a description of what is awaited. Label and Answer read
 * labels and answer alerts under the shared path constants. Dispose stops the client, and also the
 * test's own server when the test started one.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Archive, arena, events, gift code, event menu, guild instance, achievements.
public class ArchiveArenaTests : IDisposable
{
    /// <summary>
    /// The trailing slash lets a button name be appended directly, as in GRID + "Arena". The other
    /// two paths have none, so callers add "/" themselves.
    /// </summary>
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    /// <summary>
    /// Panels opened from the main screen appear under this root as "Name(Clone)" children.
    /// EnterMainScreen waits for the root before any test clicks.
    /// </summary>
    private const string PANELS = "UI Root/UI Root Main(Clone)";
    /// <summary>
    /// Answer finds alert text by dumping this object, and it clicks alert buttons by appending
    /// their names to this path.
    /// </summary>
    private const string ALERT = "UI Root/UI Root Shared(Clone)/AlertMessage(Clone)";

    /// <summary>A stand-in of the test's own, when it needs another seed.</summary>
    private GameServer.Server _server;

    /// <summary>
    /// xUnit builds a fresh instance for each test and disposes it afterwards, so every test ends
    /// with the client stopped. The finally still stops a test's own server if GameRun.Stop throws.
    /// </summary>
    public void Dispose()
    {
        try
        {
            GameRun.Stop();
        }
        finally
        {
            if (_server != null)
            {
                _server.Stop();
            }
        }
    }

    /// <summary>Logs in (to the test's own stand-in, if it has one); the main screen is up and the
    /// panels that load with it are in.</summary>
    private GameServer.Player EnterMainScreen(string panel)
    {
        // With no server of its own, the default boot is used and the player comes from
        // Boot.Server. A test that sets _server must start it before calling here, so the client
        // connects to its BaseUrl.
        if (_server == null)
        {
            GameRun.Boot();
        }
        else
        {
            Boot.Start(_server.BaseUrl);
        }
        GameRun.LoginAs("tester", "123456");
        // All three objects must be present. The panel argument only gates this wait, which is why
        // tests pass ArenaPanel(Clone) whatever panel they then use.
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null && GameObject.Find(PANELS) != null
            && GameObject.Find(PANELS).transform.Find(panel) != null, "the main screen");
        GameRun.Frames(2);
        // The server's own record is returned. Tests can set fields such as Soul or
        // Arena.LeftCount on it, and assert what the client's requests did to it.
        return (_server ?? Boot.Server).World.FindAccount("tester").FindPlayer(37);
    }

    private static string Label(string path)
    {
        GameObject go = GameObject.Find(path);
        // A missing object gives null instead of throwing, so callers can poll for a label inside
        // GameRun.Until before its panel exists.
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    /// <summary>Waits for the alert with this text and answers it (a simple tip closes itself).</summary>
    private static void Answer(string text, string button = null)
    {
        // The text is matched with its quotes in the dump, so it must equal a whole string value
        // there, not part of one. The AlertMessage panel must also be open.
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage)
            && GameRun.Run("dump " + ALERT).Contains("\"" + text + "\""), text);
        if (button != null)
        {
            // The button is clicked under the alert's path, for example ALERT +
            // "/btnItemYesChoice".
            Assert.Null(GameRun.Run("click " + ALERT + "/" + button));
            GameRun.Frames(2);
        }
    }

    [Fact]
    public void ArenaShowsRankAndOpponentsChallengesAndBuysWithSoul()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string arena = PANELS + "/ArenaPanel(Clone)/";
        // The panel opens through the main screen's button. The first opponent's name is the sign
        // that the panel's data arrived.
        Assert.Null(GameRun.Run("click " + GRID + "Arena"));
        GameRun.Until(() => Label(arena + "oppents0/opponentName") == "Akira", "the opponents");
        Assert.Equal("Rank: 50", Label(arena + "selfRank"));
        Assert.Equal("Best rank: 40", Label(arena + "selfBestRank"));
        Assert.Equal("Fights: 5/5", Label(arena + "chanceOfAll"));
        Assert.Equal("Chiyo", Label(arena + "oppents2/opponentName"));
        // The main level's arena scene stands the opponents' characters at its spots.
        Vector3 spot = GameObject.Find("ArenaScene/location10").transform.position;
        // Positions are compared with the Vector3 == operator, which counts points less than 1e-5
        // apart as equal.
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ActorAttachPoint>(), a => a.gameObject.activeInHierarchy && a.transform.position == spot);

        Assert.Null(GameRun.Run("click " + arena + "changeButton"));
        GameRun.Until(() => Label(arena + "oppents0/opponentName") == "Daiki", "other opponents");

        // The fight's result: a win over Daiki (rank 45) takes his rank and starts the cooldown.
        Boot.Server.World.ArenaFightResult(player, 300004, true);
        GameRun.Until(() => Label(arena + "selfRank") == "Rank: 45", "the new rank");
        Assert.Equal("Fights: 4/5", Label(arena + "chanceOfAll"));
        Assert.True(GameObject.Find(arena + "cdShow") != null);
        Assert.Null(GameRun.Run("click " + arena + "oppents1"));
        // While the cooldown runs, picking an opponent only shows a tip, so no button is passed to
        // Answer.
        Answer("Fights cool down for 10 minutes.");

        Assert.Null(GameRun.Run("click " + arena + "cleanCdButton"));
        Answer("Pay 20 soul to end the cooldown?", "btnItemYesChoice");
        GameRun.Until(() => GameObject.Find(arena + "cdShow") == null, "the cooldown cleared");
        // The starting 300 soul less the 20 paid: 300 − 20 = 280.
        Assert.Equal(280, player.Soul);

        // No fights left: buying one costs 50 soul, then 100, which the player no longer has.
        player.Arena.LeftCount = 0;
        Assert.Null(GameRun.Run("click " + arena + "closeButton"));
        Assert.Null(GameRun.Run("click " + GRID + "Arena"));
        GameRun.Until(() => Label(arena + "chanceOfAll") == "Fights: 0/5", "no fights left");
        Assert.Null(GameRun.Run("click " + arena + "cleanCdButton"));
        Answer("Pay 50 soul for one more fight?", "btnItemYesChoice");
        GameRun.Until(() => Label(arena + "chanceOfAll") == "Fights: 1/5", "a fight bought");
        // 280 − 50 = 230. The next purchase costs 100.
        Assert.Equal(230, player.Soul);
        player.Arena.LeftCount = 0;
        // 90 soul is below the 100 the next fight costs. The wait below checks that the client has
        // taken up both the soul and the empty fight count after the lost fight's result.
        Boot.Server.World.SetSoul(player, 90);
        Boot.Server.World.ArenaFightResult(player, 300001, false);
        GameRun.Until(() => GameManager.Instance.MainPlayer.PlayerInfo.Soul == 90
            && Label(arena + "chanceOfAll") == "Fights: 0/5", "the soul spent and no fights left");
        Assert.Null(GameRun.Run("click " + arena + "cleanCdButton"));
        Answer("Pay 100 soul for one more fight?", "btnItemYesChoice");
        // 90 < 100, so the purchase is refused, and answering No leaves the server's count at 0.
        Answer("Not enough soul. Recharge now?", "btnItemNoChoice");
        Assert.Equal(0, player.Arena.LeftCount);

        // The treasure opens at 10 wins; 8 so far.
        Assert.Equal("8/10", Label(arena + "treasureRatioLabel"));
        Assert.Null(GameRun.Run("click " + arena + "treasureBtn"));
        // 10 − 8 = 2 wins still needed.
        Answer("2 more wins open the treasure.");

        // The defence log, newest first.
        Assert.Null(GameRun.Run("click " + arena + "recordButton"));
        string log = PANELS + "/ArenaRecordPanel(Clone)/grid/";
        // Once item1 exists, both rows are built. item0 holds the newer entry.
        GameRun.Until(() => GameObject.Find(log + "item1") != null, "the defence log");
        Assert.Equal("Defended", Label(log + "item0/bSuccesLabel"));
        Assert.Equal("Attacker: Emi", Label(log + "item0/opponentName"));
        Assert.Equal("Lost", Label(log + "item1/bSuccesLabel"));
        Assert.Equal("Rank fell to 50", Label(log + "item1/rankChangeLabel"));
        Assert.Equal("3 hours ago", Label(log + "item1/timeLabel"));

        // A challenge makes the opponent's team the enemy of the battle prepare (the prepare
        // panel and the fight are the battle's part).
        player.Arena.LeftCount = 2;
        player.ArenaCdEnd = DateTime.MinValue;
        Assert.Null(GameRun.Run("click " + arena + "closeButton"));
        Assert.Null(GameRun.Run("click " + GRID + "Arena"));
        GameRun.Until(() => Label(arena + "chanceOfAll") == "Fights: 2/5", "fights again");
        Assert.Null(GameRun.Run("click " + arena + "oppents0"));
        // Only the arena manager's enemy group is checked here: two fighters, the first with id
        // 1001.
        FighterGroup enemy = GameManager.Instance.ArenaMgr.OpponetFightGroup;
        Assert.Equal(2, enemy.FighterList.Count);
        Assert.Equal(1001, enemy.FighterList[0].Id);
    }

    // The fight that wins the treasure closes the arena panel, where the treasure shows: it is paid
    // at the win and shown when the arena opens again.
    [Fact]
    public void ArenaTreasureIsPaidAtTheWinAndShownInTheArenaAfterTheFight()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string arena = PANELS + "/ArenaPanel(Clone)/";
        Assert.Null(GameRun.Run("click " + GRID + "Arena"));
        GameRun.Until(() => Label(arena + "treasureRatioLabel") == "7/10", "the arena");
        // 7 wins were shown. Setting 9 on the server means the next win reaches 10.
        player.ArenaWinTimes = 9;
        // The panel is closed first, so the win pays while the arena panel is not open.
        Assert.Null(GameRun.Run("click " + arena + "closeButton"));
        Boot.Server.World.ArenaFightResult(player, 300003, true);
        // 300 soul plus the treasure's 100 of item 4 gives 400.
        GameRun.Until(() => GameManager.Instance.MainPlayer.PlayerInfo.Soul == 400, "the treasure paid");
        Assert.False(UIManager.Instance.IsPanelOpend(PanelType.RewardPanel));

        Assert.Null(GameRun.Run("click " + GRID + "Arena"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.RewardPanel), "the treasure shown");
        // The count restarts at 0/10, and ArenaReward holds the paid item.
        Assert.Equal("0/10", Label(arena + "treasureRatioLabel"));
        ItemInfo treasure = GameManager.Instance.ArenaMgr.ArenaReward[0];
        Assert.Equal(4, treasure.ItemId);
        Assert.Equal(100, treasure.ItemCount);
    }

    [Fact]
    public void ArchiveActivatesAnEntryThenTheRestAndShowsThePortrait()
    {
        GameServer.Player player = EnterMainScreen("ArchivePanel(Clone)");
        string archive = PANELS + "/ArchivePanel(Clone)/";
        string entry = archive + "archiveDefaultPanel/";
        Assert.Null(GameRun.Run("click " + GRID + "Archive"));
        // The Force tab: two heads; the first one's entries, its second entry shown.
        GameRun.Until(() => Label(entry + "archiveNameLable") == "Dusk Blade", "the archive entry");
        Assert.NotNull(GameObject.Find(archive + "subTab/wrapArchiveList/item/select/hightLight"));
        Assert.Equal(2, GameObject.Find(archive + "subTab/wrapArchiveList").transform.childCount);
        Assert.Equal("[00ff00]Player level 10[-]", Label(entry + "activeCondition"));
        Assert.Equal("Activate", Label(entry + "labstatus"));
        // newArchiveList0 is present while entries can still be activated. The one-key step below
        // waits for it to disappear.
        Assert.NotNull(GameObject.Find(archive + "newArchiveList0"));

        Assert.Null(GameRun.Run("click " + entry + "statusButton"));
        GameRun.Until(() => Label(entry + "labstatus") == "View", "the entry activated");
        // Only the shown entry 5002 is activated. 5001 stays CanActivate until the one-key button
        // takes it up.
        Assert.Equal((int)ArchiveStatus.Active, player.Seed.archives.Find(a => a.ArchiveId == 5002).ArchiveState);
        Assert.Equal((int)ArchiveStatus.CanActivate, player.Seed.archives.Find(a => a.ArchiveId == 5001).ArchiveState);

        Assert.Null(GameRun.Run("click " + entry + "oneKeyActive"));
        GameRun.Until(() => GameObject.Find(archive + "newArchiveList0") == null, "the rest activated");
        Assert.Equal((int)ArchiveStatus.Active, player.Seed.archives.Find(a => a.ArchiveId == 5001).ArchiveState);
        // 5003's condition is not met, so the one-key activation leaves it NotActivate.
        Assert.Equal((int)ArchiveStatus.NotActivate, player.Seed.archives.Find(a => a.ArchiveId == 5003).ArchiveState);

        // An active entry's button opens the full portrait.
        Assert.Null(GameRun.Run("click " + entry + "statusButton"));
        GameRun.Until(() => GameRun.IsOpened(entry + "singleArchivePanel"), "the portrait");
        Assert.Null(GameRun.Run("click " + entry + "singleArchivePanel/backButton"));
        GameRun.Until(() => GameObject.Find(entry + "singleArchivePanel") == null, "the portrait closed");

        // Another head, then another tab.
        // (the list names its rows alike: the second one is clicked as the host's click does)
        GameObject.Find(archive + "subTab/wrapArchiveList").transform.GetChild(1).Find("select").gameObject.SendMessage("OnClick");
        GameRun.Until(() => Label(entry + "archiveNameLable") == "Night Bow", "the second head");
        Assert.Equal("Not yet", Label(entry + "labstatus"));
        // An entry whose condition is not met is not asked for.
        Assert.Null(GameRun.Run("click " + entry + "statusButton"));
        // Twenty frames give any request time to reach the server before the checks that nothing
        // changed.
        GameRun.Frames(20);
        // The manager answers NotActive for 5003, and the server's record stays NotActivate.
        Assert.Equal(ActiveResult.NotActive, GameManager.Instance.ArchiveMgr.ReqChangeArchiveState(5003));
        Assert.Equal((int)ArchiveStatus.NotActivate, player.Seed.archives.Find(a => a.ArchiveId == 5003).ArchiveState);
        Assert.Null(GameRun.Run("click " + archive + "skillToggle"));
        GameRun.Until(() => Label(entry + "archiveNameLable") == "Spark Staff", "the skill tab");
        // The skill tab's shown entry is already active, so its button reads View.
        Assert.Equal("View", Label(entry + "labstatus"));
    }

    // The event sub panels in the big-gift panel's tabs: an announcement, an exchange (its
    // cost taken, its times counted) and a character reward claimed.
    [Fact]
    public void EventPanelsShowTheAnnouncementMakeAnExchangeAndClaimACharacterReward()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string gift = PANELS + "/RechargeBigGiftPanel(Clone)/";
        Assert.Null(GameRun.Run("click " + GRID + "ChrageActivve"));
        // The announcement tab shows first. The sub tab and main tab buttons below switch the
        // panel's content.
        GameRun.Until(() => Label(gift + "CampAnnouncementPanel/labelDes") == "Trade tickets for heroes this week.", "the announcement");
        Assert.Equal("Time: Permanent", Label(gift + "CampAnnouncementPanel/labelTime"));

        Assert.Null(GameRun.Run("click " + gift + "subTab/gridTab/CampSubTabItem(Clone)/btn"));
        string row = gift + "CampExchangePanel/campVoItem/";
        GameRun.Until(() => Label(row + "labelTimesLeft") == "Left: 2", "the exchange row");
        Assert.Null(GameRun.Run("click " + row + "btnExchange"));
        // Left goes from 2 to 1. The server then holds 7 of item 5201 and 1 of item 2002.
        GameRun.Until(() => Label(row + "labelTimesLeft") == "Left: 1", "the exchange made");
        Assert.Equal(7, player.Items[5201]);
        Assert.Equal(1, player.Items[2002]);

        Assert.Null(GameRun.Run("click " + gift + "mainTab/gridTab/CampMainTabItem(Clone)/btn"));
        string reward = gift + "CampCharViewRewardPanel/campVoItem/";
        GameRun.Until(() => Label(reward + "labelRewardState") == "Claim", "the character reward");
        Assert.Equal("Swordsman", Label(reward + "charImg/labName"));
        Assert.Equal("Slash", Label(reward + "labSkillNames0"));
        Assert.Null(GameRun.Run("click " + reward + "btnGetReward"));
        // The label turns from Claim to Claimed after the claim request.
        GameRun.Until(() => Label(reward + "labelRewardState") == "Claimed", "the claim");
    }

    // An exchange that costs soul (item 4) asks first, then the stand-in takes the soul.
    [Fact]
    public void SoulPricedExchangeAsksThenTakesTheSoul()
    {
        // The seed file beside the test assembly is copied with camp 9302's first cost changed to
        // 50 of item 4, so this exchange costs soul.
        string seedFile = Path.Combine(AppContext.BaseDirectory, GameServer.Server.SEED_FILE);
        JObject seed = JObject.Parse(File.ReadAllText(seedFile));
        // The JSONPath filter picks the camp whose Id is 9302, then the ItemInfo of its first
        // NeedItemList entry.
        JToken cost = seed.SelectToken("camps[?(@.Id == 9302)].NeedItemList[0].ItemInfo");
        cost["ItemId"] = 4;
        cost["ItemCount"] = 50;
        seedFile = Path.GetTempFileName();
        File.WriteAllText(seedFile, seed.ToString());
        // Because _server is set, EnterMainScreen connects to this server and Dispose stops it.
        _server = new GameServer.Server(seedFile);
        _server.Start();
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");

        Assert.Null(GameRun.Run("click " + GRID + "ChrageActivve"));
        string gift = PANELS + "/RechargeBigGiftPanel(Clone)/";
        GameRun.Until(() => GameRun.IsOpened(gift + "CampAnnouncementPanel"), "the event panel");
        Assert.Null(GameRun.Run("click " + gift + "subTab/gridTab/CampSubTabItem(Clone)/btn"));
        string row = gift + "CampExchangePanel/campVoItem/";
        GameRun.Until(() => Label(row + "labelTimesLeft") == "Left today: 2", "the exchange row");
        Assert.Null(GameRun.Run("click " + row + "btnExchange"));
        Answer("Spend 50 soul on this exchange?", "btnItemYesChoice");
        GameRun.Until(() => Label(row + "labelTimesLeft") == "Left today: 1", "the exchange made");
        // 300 − 50 = 250 soul, and one of item 2002 is received.
        Assert.Equal(250, player.Soul);
        Assert.Equal(1, player.Items[2002]);
    }

    [Fact]
    public void GiftCodeGivesItsRewardOnceAndRefusesOthers()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string panel = PANELS + "/ActivityCDKeyPanel(Clone)/";
        // No main-screen entrance opens it in the game's code: opened as a button would.
        UIManager.Instance.OpenPanel(PanelType.ActivityCDKeyPanel);
        GameRun.Until(() => GameRun.IsOpened(PANELS + "/ActivityCDKeyPanel(Clone)"), "the gift-code panel");

        Assert.Null(GameRun.Run("click " + panel + "okBtn"));
        // An empty code brings no alert. Twenty frames leave time for one to appear.
        GameRun.Frames(20);
        Assert.False(UIManager.Instance.IsPanelOpend(PanelType.AlertMessage));

        Assert.Null(GameRun.Run("input \"" + panel + "cdKeyLab\" WELCOME2026"));
        Assert.Null(GameRun.Run("click " + panel + "okBtn"));
        Answer("Code accepted. Enjoy your reward!", "btnItemYesChoice");
        // 300 + 50 = 350 soul after the first use.
        Assert.Equal(350, player.Soul);
        Assert.Null(GameRun.Run("click " + panel + "okBtn"));
        Answer("You have already used this code.", "btnItemYesChoice");
        Assert.Null(GameRun.Run("input \"" + panel + "cdKeyLab\" NOSUCHCODE"));
        Assert.Null(GameRun.Run("click " + panel + "okBtn"));
        Answer("There is no such code.", "btnItemYesChoice");
        // Neither refusal changes the soul.
        Assert.Equal(350, player.Soul);
        Assert.Null(GameRun.Run("click " + panel + "cancelBtn"));
        GameRun.Until(() => !GameRun.IsOpened(PANELS + "/ActivityCDKeyPanel(Clone)"), "the panel closed");

        // This panel is also opened directly, and its text and close button are checked.
        UIManager.Instance.OpenPanel(PanelType.ActivityOverPanel);
        string over = PANELS + "/ActivityOverPanel(Clone)";
        GameRun.Until(() => GameRun.IsOpened(over), "the event-over notice");
        Assert.Equal("This event has ended.", Label(over + "/overNoticeLab"));
        Assert.Null(GameRun.Run("click " + over + "/closeBtn"));
        GameRun.Until(() => !GameRun.IsOpened(over), "the notice closed");
    }

    [Fact]
    public void EventMenuGreysRowsByOpenLevelAndOpensUnlockedSystems()
    {
        EnterMainScreen("ArenaPanel(Clone)");
        string menu = PANELS + "/EventMenuPanel(Clone)/";
        Assert.Null(GameRun.Run("click " + GRID + "Camp"));
        GameRun.Until(() => GameRun.IsOpened(PANELS + "/EventMenuPanel(Clone)"), "the event menu");
        // Arena (level 10) and Destiny (12) are open to level 12; Discovery (20) is greyed.
        Assert.Null(GameObject.Find(menu + "menuList0/labLevelLimit"));
        Assert.Equal("Opens at Lv.20", Label(menu + "menuList1/labLevelLimit"));
        Assert.NotNull(GameObject.Find(menu + "menuList1/levelLimit"));
        Assert.Null(GameObject.Find(menu + "menuList2/labLevelLimit"));

        Assert.Null(GameRun.Run("click " + menu + "menuList1/btn"));
        // A greyed row gives only a tip and opens no panel.
        Answer("Discovery opens at level 20.");
        Assert.Null(GameRun.Run("click " + menu + "menuList0/btn"));
        GameRun.Until(() => GameRun.IsOpened(PANELS + "/ArenaPanel(Clone)"), "the arena from the menu");
    }

    [Fact]
    public void AchievementRowShowsProgressClaimsAndJumps()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string rows = PANELS + "/AchievePanel(Clone)/grid/";
        Assert.Null(GameRun.Run("click " + GRID + "Achievement"));
        GameRun.Until(() => Label(rows + "item1/progressLabel") == "3/10", "the achievements");
        GameRun.Frames(2);
        Assert.Equal("Five Wins", Label(rows + "item0/achievementName"));
        Assert.Equal("5/5", Label(rows + "item0/progressLabel"));
        // The finished achievement (5/5) offers a receive button and no go button.
        Assert.Null(GameObject.Find(rows + "item0/goBtn"));

        Assert.Null(GameRun.Run("click " + rows + "item0/receiveBtn"));
        GameRun.Until(() => GameObject.Find(rows + "item0/receivedSpr") != null, "the reward claimed");
        Assert.Null(GameObject.Find(rows + "item0/receiveBtn"));
        // The server's record of the first achievement is marked Rewarded.
        Assert.Equal((int)CondtionRewardMissionStatus.Rewarded, player.Seed.achievements[0].Status);
        // Its reward, two of item 2001, is paid.
        GameRun.Until(() => GameManager.Instance.ItemMgr.GetItemCount(2001) == 2, "the reward paid");

        // An unfinished one jumps to its system.
        Assert.Null(GameObject.Find(rows + "item1/receiveBtn"));
        Assert.Null(GameRun.Run("click " + rows + "item1/goBtn"));
        GameRun.Until(() => GameRun.IsOpened(PANELS + "/ArenaPanel(Clone)"), "the arena");
    }

    [Fact]
    public void GangInstancePreparationShowsTheBossAndStartsATry()
    {
        GameServer.Player player = EnterMainScreen("ArenaPanel(Clone)");
        string panel = PANELS + "/GangActivityPreparePanel(Clone)/";
        // The gang screen that opens it is not in the build: opened as its button would.
        UIManager.Instance.OpenPanel(PanelType.GangActivityPreparePanel);
        GameRun.Until(() => Label(panel + "instanceNameLabel") == "Moon Shrine", "the gang instance");
        Assert.Equal("Tries: 2/3", Label(panel + "remainChallengeTimesLabel"));
        // The bar's fill is compared to three decimal places.
        Assert.Equal(0.4f, GameObject.Find(panel + "progressBarSprite").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("Kill reward: 200", Label(panel + "extraKillBossRewardLabel"));
        // Only the prefix is checked, since the countdown's value depends on time.
        Assert.StartsWith("Closes in ", Label(panel + "closeCDLabel"));
        Assert.True(GameObject.Find(panel + "enterActivityBtn").GetComponent<UIButton>().isEnabled);

        // The cooldown as the answer shows it (the client's one-second tick may follow it before the alert).
        string cdShown = null;
        GangActivityMgr activityMgr = GameManager.Instance.GangActivityMgr;
        // The ?? keeps the first label read while ActivityCD is above 0, so later ticks cannot
        // overwrite it. The handler is attached before the click so the first tick after the try
        // is caught.
        activityMgr.OnGangActivityCDTickEvent += id => cdShown = cdShown ?? (activityMgr.CurActivityInfo.ActivityCD > 0 ? Label(panel + "activityCDLabel") : null);
        GameRun.Frames(2);
        Assert.Null(GameRun.Run("click " + panel + "enterActivityBtn"));
        Answer("The fight begins!");
        // Tries go from 2/3 to 1/3, and the server's Times is 2, matching 3 − 2 = 1 left.
        Assert.Equal("Tries: 1/3", Label(panel + "remainChallengeTimesLabel"));
        Assert.Equal(2, player.Seed.gangActivities[0].SelfInfo.Times);
        // The cooldown holds the next try back.
        Assert.False(GameObject.Find(panel + "enterActivityBtn").GetComponent<UIButton>().isEnabled);
        // The first value read after the try is the full 30 minutes.
        Assert.Equal("00:30:00", cdShown);
    }
}
