using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J47 the title screen, J48 the title preview, J49 the festival title shop, J50 the overhead title.
public class TitleTests : IDisposable
{
    private const string PANEL = "UI Root/UI Root Main(Clone)/TitlePanel(Clone)/";

    private readonly TitleMgr _titles;

    public TitleTests()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN + "/SystemGrid/Title") != null
            && GameObject.Find("UI Root/UI Root Main(Clone)") != null, "the title button");
        Assert.Null(GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/Title"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_titlePanel/TitleAchievePanel"), "the title screen");
        _titles = GameManager.Instance.TitleMgr;
    }

    public void Dispose()
    {
        Boot.Stop();
    }

    /// <summary>The shown row of the list under the page that holds the title.</summary>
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

    private static void Click(Component button)
    {
        button.gameObject.SendMessage("OnClick");
    }

    private static string Label(string path)
    {
        return GameObject.Find(PANEL + path).GetComponent<UILabel>().text;
    }

    [Fact]
    public void WearingAndRemovingTitlesUpdatesRowsRecentSlotsOverviewAndFightPower()
    {
        Character character = GameManager.Instance.MainPlayer.GetCharacterById(1001);
        float power = character.FightAbility;
        Assert.Equal(1, _titles.CurWearedTitleId);
        TitleItem veteran = Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 2);

        // Veteran can be activated: using it activates and wears it, and its stats reach the power.
        Click(veteran.canAdorn);
        GameRun.Until(() => _titles.CurWearedTitleId == 2, "the worn title");
        Assert.True(veteran.dischargeButton.gameObject.activeSelf);
        Assert.False(Row<TitleItem>("_titlePanel/TitleAchievePanel", r => r.Id == 1).titleIcon.gameObject.activeSelf);
        Assert.True(character.FightAbility > power);

        Click(veteran.dischargeButton);
        GameRun.Until(() => _titles.CurWearedTitleId == 0, "the title taken off");
        Assert.False(veteran.dischargeButton.gameObject.activeSelf);

        // The overview: owned of all, the recent titles (a click wears one again), the bonus.
        Assert.Null(GameRun.Run("click " + PANEL + "overviewToggle"));
        GameRun.Until(() => GameRun.IsOpened(PANEL + "_titlePanel/TitleOverviewPanel"), "the overview");
        Assert.Equal("3/3", Label("_titlePanel/TitleOverviewPanel/achieveLabel"));
        Assert.Equal("0/2", Label("_titlePanel/TitleOverviewPanel/festivalLabel"));
        Assert.Equal("ATK 45", Label("_titlePanel/TitleOverviewPanel/titleAttribute/atkLabel"));
        Assert.Equal("Veteran", Label("_titlePanel/TitleOverviewPanel/_recentList0/_notitle"));
        Assert.Equal("Novice", Label("_titlePanel/TitleOverviewPanel/_recentList1/_notitle"));
        Assert.Equal("Empty", Label("_titlePanel/TitleOverviewPanel/_recentList2/_notitle"));
        Assert.Null(GameRun.Run("click " + PANEL + "_titlePanel/TitleOverviewPanel/_recentList1/_labButton"));
        GameRun.Until(() => _titles.CurWearedTitleId == 1, "the recent title worn");
    }
}
