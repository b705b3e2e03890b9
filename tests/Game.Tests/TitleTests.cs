/*
 * Drives the title screens of a booted, logged-in game the way a player would, through GameRun
 * commands and direct OnClick messages, and checks what both the UI and the title manager report.
 * The constructor boots, logs in as tester, waits for the Title button on the main screen, clicks
 * it and waits for the achievement page. xUnit builds a new instance for each test, so every test
 * starts on that page with the title manager in hand, and Dispose stops the run. The helpers Row,
 * Label, Click and SaleLeft resolve objects under the title panel's root path. Each test waits
 * with GameRun.Until for the effect of its clicks before it asserts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The title screen, the title preview, the festival title shop, the overhead title.
public class TitleTests : IDisposable
{
    /// <summary>
    /// Root path of the title panel; every page path used below, such as
    /// "_titlePanel/TitleAchievePanel" or "_buyPanel", is appended to it, so a change here moves
    /// every lookup at once.
    /// </summary>
    private const string PANEL = "UI Root/UI Root Main(Clone)/TitlePanel(Clone)/";

    /// <summary>
    /// Read from GameManager only once the title screen is open; tests take worn ids and title
    /// states from it and call its request methods directly.
    /// </summary>
    private readonly TitleMgr _titles;

    public TitleTests()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        // Waits for both the Title button and the main UI root, because the click below and all
        // PANEL paths resolve under that root.
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN + "/SystemGrid/Title") != null
            && GameObject.Find("UI Root/UI Root Main(Clone)") != null, "the title button");
        // The assertions here treat a null result from Run as a delivered command, and a non-null
        // one as a refused command.
        Assert.Null(GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/Title"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_titlePanel/TitleAchievePanel"), "the title screen");
        _titles = GameManager.Instance.TitleMgr;
    }

    public void Dispose()
    {
        GameRun.Stop();
    }

    /// <summary>The shown row of the list under the page that holds the title.</summary>
    /// <summary>The sale's time left as the title shop shows it ("Sale ends in 1d 00:00:00", "... 23:59:58").</summary>
    private static TimeSpan SaleLeft()
    {
        string text = Label("_buyPanel/timeLabel");
        Assert.StartsWith("Sale ends in ", text);
        // Splitting on "d " gives two parts when the label shows days and one part when it does
        // not: "1d 00:00:00" gives ["1", "00:00:00"], and "23:59:58" gives ["23:59:58"].
        string[] parts = text.Substring("Sale ends in ".Length).Split("d ");
        // The last part is always the clock, so it is parsed in either case, and days are added
        // only when a prefix was split off; e.g. 0:00:00 + 1 day = 24h, while 23:59:58 + 0 days =
        // 23:59:58.
        return TimeSpan.Parse(parts[parts.Length - 1]) + TimeSpan.FromDays(parts.Length > 1 ? int.Parse(parts[0]) : 0);
    }

    /// <summary>
    /// Returns the first component of type T under the page that satisfies match, or null when none
    /// does, so callers can poll it in Until while a tab rebuilds its rows.
    /// </summary>
    private static T Row<T>(string page, Func<T, bool> match) where T : Component
    {
        foreach (T row in GameObject.Find(PANEL + page).GetComponentsInChildren<T>())
        {
            if (match(row))
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>
    /// Sends OnClick to the button's own object, so it works from a component reference without
    /// building a GameRun path.
    /// </summary>
    private static void Click(Component button)
    {
        button.gameObject.SendMessage("OnClick");
    }

    /// <summary>
    /// Reads the text of the UILabel found at the path under the title panel root.
    /// </summary>
    private static string Label(string path)
    {
        return GameObject.Find(PANEL + path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void WearingAndRemovingTitlesUpdatesRowsRecentSlotsOverviewAndFightPower()
    {
        // Character 1001's fight power is sampled before any change, so the later check only needs
        // it to have risen.
        Character character = GameManager.Instance.MainPlayer.GetCharacterById(1001);
        float power = character.FightAbility;
        Assert.Equal(1, _titles.CurWearedTitleId);
        TitleItem veteran = Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 2);

        // Veteran can be activated: using it activates and wears it, and its stats reach the power.
        Click(veteran.canAdorn);
        GameRun.Until(() => _titles.CurWearedTitleId == 2, "the worn title");
        Assert.True(veteran.dischargeButton.gameObject.activeSelf);
        // Once Veteran is worn, the worn icon on title 1's row is hidden, so only one row shows as
        // worn.
        Assert.False(Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 1).titleIcon.gameObject.activeSelf);
        Assert.True(character.FightAbility > power);

        Click(veteran.dischargeButton);
        // Taking the title off leaves CurWearedTitleId at 0 and hides the discharge button again.
        GameRun.Until(() => _titles.CurWearedTitleId == 0, "the title taken off");
        Assert.False(veteran.dischargeButton.gameObject.activeSelf);

        // The overview: owned of all, the recent titles (a click wears one again), the bonus.
        Assert.Null(GameRun.Run("click " + PANEL + "overviewToggle"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_titlePanel/TitleOverviewPanel"), "the overview");
        Assert.Equal("3/3", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/achieveLabel"));
        Assert.Equal("0/2", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/festivalLabel"));
        // The overview bonus reads ATK 45, while the preview shows Veteran alone as ATK 20, and
        // nothing is worn at this point; this label is therefore not the worn title's stat.
        Assert.Equal("ATK 45", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/titleAttribute/atkLabel"));
        // The recent slots run newest first: Veteran, worn last, then Novice, worn before it; the
        // third slot holds "Empty".
        Assert.Equal("Veteran", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/_recentList0/_notitle"));
        Assert.Equal("Novice", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/_recentList1/_notitle"));
        Assert.Equal("Empty", Label("_titlePanel/TitleOverviewPanel/OverviewPanel/_recentList2/_notitle"));
        Assert.Null(GameObject.Find(PANEL + "_titlePanel/TitleOverviewPanel/titlelistPanel"));
        // Clicking recent slot 1 wears Novice, id 1, again without opening the title list.
        Assert.Null(GameRun.Run("click " + PANEL + "_titlePanel/TitleOverviewPanel/OverviewPanel/_recentList1/_labButton"));
        GameRun.Until(() => _titles.CurWearedTitleId == 1, "the recent title worn");
    }

    [Fact]
    public void RowPreviewShowsTheTitleItsStatsAndTheFightingCharacter()
    {
        TitleItem veteran = Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 2);
        // Clicking a row's name label opens the preview; it does not wear the title.
        Click(veteran.titleNameLable);
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_previewPanel"), "the preview");
        Assert.Equal("Veteran", Label("_previewPanel/labTitle"));
        Assert.Equal("Win 50 battles.", Label("_previewPanel/titleDec"));
        Assert.Equal("ATK 20", Label("_previewPanel/titleAttributes/atkLabel"));
        Assert.Equal("Text", Label("_previewPanel/titleLevel"));

        // A picture title shows its sprite in place of the text.
        Assert.Null(GameRun.Run("click " + PANEL + "subTab/gridTab/tab(Clone)"));
        GameRun.Until(() => Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 3) != null, "the arena titles");
        Click(Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 3).titleNameicon);
        GameRun.Until(() => GameObject.Find(PANEL + "_previewPanel/picTitle") != null, "the picture title");
        // A picture title's sprite is named title_ followed by its id, and labTitle no longer
        // exists instead of being emptied.
        Assert.Equal("title_3", GameObject.Find(PANEL + "_previewPanel/picTitle").GetComponent<UISprite>().spriteName);
        Assert.Null(GameObject.Find(PANEL + "_previewPanel/labTitle"));
    }

    [Fact]
    public void FestivalShopCountsDownAndBuysWithSoulOrAsksForARecharge()
    {
        // Alerts open under the shared UI root, not the main one, so they need a path of their
        // own.
        const string ALERT = "UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/";
        Assert.Null(GameRun.Run("click " + PANEL + "festivalToggle"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_titlePanel/TitleFestivalPanel"), "the festival page");
        Assert.Null(GameRun.Run("click " + PANEL + "_titlePanel/TitleFestivalPanel/buyTitle"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_buyPanel"), "the title shop");
        // The day's sale started at login, on the game's clock, which the stand-in keeps too.
        GameRun.Frames(2);
        TimeSpan left = SaleLeft();
        // xUnit's InRange bounds are inclusive, so a full day, shown as "1d 00:00:00", passes.
        Assert.InRange(left, TimeSpan.FromHours(23), TimeSpan.FromDays(1));
        GameRun.Frames(40);
        // Forty frames advance the game's clock by exactly two seconds, which is 20 frames a
        // second in this run, so the countdown drops by that much.
        Assert.Equal(left - TimeSpan.FromSeconds(2), SaleLeft());
        CanBuyTitleItem lantern = Row<CanBuyTitleItem>("_buyPanel", r => r.Id == 4);
        CanBuyTitleItem blossom = Row<CanBuyTitleItem>("_buyPanel", r => r.Id == 5);
        // Lantern costs 100 and Blossom 1000; the soul reads 200 after Lantern is bought, so the
        // account started with 300, which is enough for one title but not the other.
        Assert.Equal("100", lantern._priceIcon.priceLabel.text);
        Assert.Equal("1000", blossom._priceIcon.priceLabel.text);

        Click(lantern._titleBuyButton);
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the buy confirm");
        Assert.Null(GameRun.Run("click " + ALERT + "btnItemYesChoice"));
        // Buying activates the title without wearing it: its state becomes CanWear.
        GameRun.Until(() => _titles.GetTitleInfo(4).State == (int)CondtionTitleStatus.CanWear, "the bought title");
        GameRun.Until(() => GameManager.Instance.MainPlayer.PlayerInfo.Soul == 200, "the soul taken");
        Assert.False(lantern._titleBuyButton.gameObject.activeSelf);
        Assert.True(lantern._titleActive.gameObject.activeSelf);
        // The purchase notice is a second alert that opens after the confirm has closed, so the
        // test waits for the alert again.
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the bought notice");
        Assert.Contains("You bought the title Lantern Night.", GameRun.Run("dump " + ALERT.TrimEnd('/')));
        Assert.Null(GameRun.Run("click " + ALERT + "btnItemYesChoice"));
        GameRun.Until(() => !UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the notice closed");

        Click(blossom._titleBuyButton);
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the buy confirm");
        Assert.Null(GameRun.Run("click " + ALERT + "btnItemYesChoice"));
        // With 200 soul against a price of 1000, the purchase ends in a recharge prompt, and title
        // 5 keeps state 0.
        GameRun.Until(() => GameRun.Run("dump " + ALERT.TrimEnd('/')).Contains("Not enough soul. Recharge now?"), "the recharge notice");
        Assert.Equal(0, _titles.GetTitleInfo(5).State);
    }

    // The consecutive-day top-up's day rows: a day whose reward is a title (day 4, Lantern Night) previews it.
    [Fact]
    public void ConsecutiveDayTitleButtonPreviewsTheDaysTitle()
    {
        // The grid row named "3" holds day 4, whose reward is title 4.
        const string DAY = "UI Root/UI Root Main(Clone)/NewChrageDayPanel(Clone)/uiGrid/3/";
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN + "/SystemGrid/NewContinueChargeDay") != null, "the top-up days");
        Assert.Null(GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/NewContinueChargeDay"));
        // Polls until the icon shows title_4, so the click below lands on a row that is already
        // filled.
        GameRun.Until(() => GameObject.Find(DAY + "title/titleNameicon") != null
            && GameObject.Find(DAY + "title/titleNameicon").GetComponent<UISprite>().spriteName == "title_4", "the title day");
        Assert.Null(GameRun.Run("click " + DAY + "title/titleBtn"));
        const string PREVIEW = "UI Root/UI Root Main(Clone)/PreviewTitlePanel(Clone)";
        GameRun.Until(() => GameRun.IsOpened(PREVIEW), "the preview");
        Assert.Equal("Lantern Night", GameObject.Find(PREVIEW + "/labTitle").GetComponent<UILabel>().text);
    }

    // PlayerBinder, which puts the worn title over the actor, is not in the build yet: the panel
    // is given the worn title as the binder gives it.
    [Fact]
    public void OverheadTitleShowsTheWornTitleAndFollowsTheActor()
    {
        // plate is assigned inside the Until lambda, so the plate that was found outlives the
        // wait.
        PlayerHeadPanel plate = null;
        GameRun.Until(() => (plate = OwnPlate()) != null, "the player's plate");
        Assert.Equal("Novice", plate.playerLabTitle.text);

        Assert.Null(GameRun.Run("click " + PANEL + "subTab/gridTab/tab(Clone)"));
        GameRun.Until(() => Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 3) != null, "the arena titles");
        // canAdorn wears the arena picture title, id 3.
        Click(Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 3).canAdorn);
        GameRun.Until(() => plate.playerSprTitle.spriteName == "title_3", "the picture title over the actor");
        // A picture title replaces the text on the plate: the sprite takes it and the label is
        // hidden.
        Assert.False(plate.playerLabTitle.gameObject.activeSelf);
    }

    /// <summary>The main scene's name plate over the player's own actor.</summary>
    private static PlayerHeadPanel OwnPlate()
    {
        // Matches a plate whose displayed name contains "Tester" and returns null until such a
        // plate exists, so the caller polls it.
        foreach (PlayerHeadPanel plate in GameObject.Find("UI Root (Main)/HUDRoot").GetComponentsInChildren<PlayerHeadPanel>())
        {
            if (plate.labPlayerName.text.Contains("Tester"))
            {
                return plate;
            }
        }
        return null;
    }

    [Fact]
    public void WearAndBuyChecksRefuseTitlesNotActivatedUnknownOrNotOnSale()
    {
        // Title 4 exists but is not activated, so wearing it is refused; id 99 is unknown.
        Assert.Equal(WearResult.NotActive, _titles.ReqChangeTitleState(4));
        Assert.Equal(WearResult.TitleNotExist, _titles.ReqChangeTitleState(99));
        // The purchase is refused as NotSell while IsCanBuy still reads true.
        Assert.Equal(BuyTitleResult.NotSell, _titles.ReqBuyFestivalTitle(4, (int)BuyTitleType.Rmb));
        Assert.True(_titles.IsCanBuy);
        // Twenty frames give any reply time to arrive before the checks that nothing changed:
        // title 1 stays worn and title 4 keeps state 0.
        GameRun.Frames(20);
        Assert.Equal(1, _titles.CurWearedTitleId);
        Assert.Equal(0, _titles.GetTitleInfo(4).State);
    }
}
