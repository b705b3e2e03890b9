/*
 * Drives the login scene end to end. Each test boots the game in its own body and waits with
 * GameRun.Until for the screen or login state it needs. It then acts through host commands (input,
 * click, dump) and checks both the UI and the requests the server recorded in
 * Boot.Server.Received. Dispose always runs GameRun.Stop, which also fails the test if the game
 * logged an exception on the way.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The login screen against the game-server stand-in.
public class LoginTests : IDisposable
{
    private const string CREATE_PANEL = "UI Root (Login)/CreateCharacterPanel/";
    private const string ALERT_LABEL = "UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/labItemNotice";

    public void Dispose()
    {
        GameRun.Stop();
    }

    /// <summary>
    /// Waits for the alert panel to be open before looking up its label, so the Find never runs
    /// ahead of the panel; callers compare the result with LanUtil strings.
    /// </summary>
    private static string AlertText()
    {
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "an alert");
        return GameObject.Find(ALERT_LABEL).GetComponent<UILabel>().text;
    }

    [Fact]
    public void ServerListKeepsTheNormalGroupsAndPicksTheRecommended()
    {
        GameRun.Boot();
        LoginManager login = GameRun.Login;
        // The server list arrives asynchronously, so the test waits for both a current server and
        // an open login panel before reading either.
        GameRun.Until(() => login.CurServer != null && GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the server list");

        // The recommended server is the one named "37"; two normal groups are kept and no
        // SpecialVersion group is present.
        Assert.Equal("37", login.CurServer.name);
        Assert.Equal(2, login.ServerList.Count);
        Assert.Null(login.GetSpecficServerGroup(ServerGroupType.SpecialVersion));
        // Fetching the list also writes it to a cache file under the persistent data path.
        Assert.True(File.Exists(ResourceManager.PersistentDataPath + "Cache/ServerListCache.txt"));
        Assert.Contains("label: \"37\"", GameRun.Run("dump " + GameRun.LOGIN_PANEL + "currentServer"));
        // On the Default channel the platform and Tencent widgets are hidden with their groups.
        Assert.DoesNotMatch("Platform|Tencent|logoutBtn", GameRun.Run("dump UI Root (Login)/LoginPanel"));
    }

    [Fact]
    public void AnnouncementPanelListsTheDownloadedText()
    {
        GameRun.Boot();
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginAnnouncementPanel"), "the announcement");
        Assert.Contains("Welcome to the test server.", GameRun.Run("dump UI Root (Login)/LoginAnnouncementPanel"));
    }

    [Fact]
    public void AccountLoginReachesGameStartAndCachesTheAccount()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the game start");

        // Find takes the first login request the server recorded; it is read only after GameStart,
        // so it is already in the list.
        ReqLoginMessage req = (ReqLoginMessage)Boot.Server.Received.Find(m => m is ReqLoginMessage);
        Assert.Equal("tester", req.Name);
        Assert.Equal(37, req.ServerId);
        Assert.Equal("1.0.0", req.GameVersion);
        // A successful login writes the account name into the last-account cache file.
        Assert.Contains("tester", ResourceManager.LoadTextFile("Cache/LastAccountCache", ".txt"));
    }

    [Fact]
    public void RefusedLoginShowsWhyAndStaysOnTheLoginScreen()
    {
        GameRun.Boot();
        // GameServerLoginSuccess is the starting value the wait below watches; the loop ends as
        // soon as the handler reports any other result.
        LoginResult result = LoginResult.GameServerLoginSuccess;
        GameRun.Login.OnLoginResultEvent += r => result = r;
        GameRun.LoginAs("tester", "wrong");
        GameRun.Until(() => result != LoginResult.GameServerLoginSuccess, "the login result");

        Assert.Equal(LoginResult.AccountOrPasswordInvalid, result);
        // The check relies on the order of LoginState values: a refused login must leave the state
        // below LoginSuccessNoPlayer.
        Assert.True(GameRun.Login.State < LoginState.LoginSuccessNoPlayer);
    }

    [Fact]
    public void NewAccountCreatesACharacterAfterTheNameChecks()
    {
        GameRun.Boot();
        GameRun.LoginAs("newbie", "pw");
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/CreateCharacterPanel"), "the create-character panel");
        GameRun.Frames(2);

        // Clicking create while the name field is still empty must raise an alert with language
        // string 20.
        Assert.Null(GameRun.Run("click " + CREATE_PANEL + "createCharacterButton"));
        Assert.Equal(LanUtil.GetLanStr(20), AlertText());

        Assert.Null(GameRun.Run("input \"" + CREATE_PANEL + "nameInput\" Tester"));
        Assert.Null(GameRun.Run("click " + CREATE_PANEL + "createCharacterButton"));
        // "Tester" is already taken, so the state stays at LoginSuccessNoPlayer and the tip
        // appears; AlertText runs its own wait inside this condition.
        GameRun.Until(() => GameRun.Login.State == LoginState.LoginSuccessNoPlayer && AlertText() == LanUtil.GetLanStr(5611), "the name-taken tip");

        Assert.Null(GameRun.Run("input \"" + CREATE_PANEL + "nameInput\" Newbie"));
        Assert.Null(GameRun.Run("click " + CREATE_PANEL + "createCharacterButton"));
        GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the game start");
        // FindLast picks the request sent by this final click rather than any earlier attempt.
        Assert.Equal("Newbie", ((ReqCreatePlayerMessage)Boot.Server.Received.FindLast(m => m is ReqCreatePlayerMessage)).Name);
    }

    [Fact]
    public void LoginScreenShowsTheVersions()
    {
        GameRun.Boot();
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        // The label joins the game version and the code on two lines.
        Assert.Contains("label: \"Ver:1.0.0\nCode:F\"", GameRun.Run("dump UI Root (Login)/LoginPanel/gameVersionLabel"));
    }
}
