/*
 * Checks the UI manager's panel tracking, the alert manager's yes/no and simple-tip dialogs, and
 * the lock overlay shown while a network request waits. Each test boots its own game and Dispose
 * stops it. LogInToMainLevel is used by the tests that need the main level; the alert test runs on
 * the login screen.
 */
using System;
using UnityEngine;
using Xunit;

// Panels, alerts, the network lock overlay.
public class UiTests : IDisposable
{
    public UiTests()
    {
        GameRun.Boot();
    }

    public void Dispose()
    {
        GameRun.Stop();
    }

    private static void LogInToMainLevel()
    {
        GameRun.LoginAs("tester", "123456");
        // Waits for the main level and for its UI groups to load, because the test reads the Main
        // group right after this.
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && UIManager.Instance.IsUIGroupLoaded, "the main level");
    }

    [Fact]
    public void PanelOpensOnTopAndCloses()
    {
        LogInToMainLevel();
        UIManager uiMgr = UIManager.Instance;
        Assert.NotNull(uiMgr.GetUIGroup(UIGroupType.Main));

        Assert.True(uiMgr.OpenPanel(PanelType.EventMenuPanel));
        GameRun.Until(() => uiMgr.IsPanelOpend(PanelType.EventMenuPanel), "the panel to open");
        // The panel that was just opened is reported as the top opened panel.
        Assert.Equal(PanelType.EventMenuPanel, uiMgr.GetTopOpenedPanel());

        Assert.True(uiMgr.ClosePanel(PanelType.EventMenuPanel));
        GameRun.Frames(10);
        // Closing is checked after ten frames; with no other panel open, the top panel reads None.
        Assert.False(uiMgr.IsPanelOpend(PanelType.EventMenuPanel));
        Assert.Equal(PanelType.None, uiMgr.GetTopOpenedPanel());
        // Closing a panel that is not open returns false.
        Assert.False(uiMgr.ClosePanel(PanelType.ShopPanel));
    }

    [Fact]
    public void YesOrNoCallsBackWithTheButtonClicked()
    {
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        AlertMgr alertMgr = AlertMgr.Instance;
        string panel = "UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/";
        // Stays null until the callback runs, so HasValue tells the wait that a button was
        // handled.
        bool? answer = null;

        alertMgr.OpenYesOrNoPanel("Leave the game?", yes => answer = yes);
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the alert");
        Assert.Contains("label: \"Leave the game?\"", GameRun.Run("dump " + panel.TrimEnd('/')));
        Assert.Null(GameRun.Run("click " + panel + "btnItemNoChoice"));
        GameRun.Until(() => answer.HasValue, "the answer");
        Assert.False(answer.Value);

        answer = null;
        alertMgr.OpenYesOrNoPanel("Again?", yes => answer = yes);
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the alert");
        Assert.Null(GameRun.Run("click " + panel + "btnItemYesChoice"));
        GameRun.Until(() => answer.HasValue, "the answer");
        Assert.True(answer.Value);

        // A simple tip shows its text alone: the buttons' labels are hidden with the buttons.
        alertMgr.OpenSimpleTips("Saved.");
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the tip");
        // DoesNotMatch takes a regular expression, so the dump must contain neither OK nor Cancel.
        Assert.DoesNotMatch("OK|Cancel", GameRun.Run("dump " + panel.TrimEnd('/')));
    }

    [Fact]
    public void LockOverlayShowsWhileARequestWaits()
    {
        LogInToMainLevel();
        Assert.False(GameRun.IsOpened("UI Root (Lock)/LockMsgPanel"));

        UnityNetWork.Instance.SendMessage(new ReqServerInfoMessage());
        // The overlay is up as soon as SendMessage returns, with no frame in between, and the wait
        // below needs the reply to clear it.
        Assert.True(GameRun.IsOpened("UI Root (Lock)/LockMsgPanel"));
        GameRun.Until(() => !GameRun.IsOpened("UI Root (Lock)/LockMsgPanel"), "the reply to unlock");
    }
}
