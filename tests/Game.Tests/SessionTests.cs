/*
 * Exercises how the client keeps or loses its session: SDK login through a platform config file, a
 * dropped connection, a server restarted on the same ports, a kick caused by a second login, a
 * debug login script and a GM reconnect. Most tests log in through the normal screen and then
 * break or replace the connection from the server side. They tell a fresh login by counting
 * ReqLoginMessage entries in Boot.Server.Received. Send writes the wire frame the server reads,
 * and MainSceneTests reuses it for its own clients.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

// Channel-SDK account login, net drop and reconnect (rapid, and full to a restarted
// server), server kick and logout, debug login, GM reconnect.
public class SessionTests : IDisposable
{
    public void Dispose()
    {
        // SDKManager.UserName is static, so the value set by the SDK test is put back before the
        // next test can read it.
        Sdk.SDKManager.UserName = "player";
        GameRun.Stop();
    }

    private static void LogInToGameStart()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the game start");
    }

    private static int LoginRequests()
    {
        // Counts every login request the server received: 1 after the first login, 2 after one
        // reconnect.
        return Boot.Server.Received.FindAll(m => m is ReqLoginMessage).Count;
    }

    [Fact]
    public void ChannelSdkLoginChecksTheAccountOverHttp()
    {
        // A fresh temporary data root per run whose persistent Config/PlatformConfig.txt reads
        // "SDK"; the waits below check that this boot takes the platform login path.
        string dataRoot = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dataRoot, "persistent", "Config"));
        File.WriteAllText(Path.Combine(dataRoot, "persistent", "Config", "PlatformConfig.txt"), "SDK");
        Sdk.SDKManager.UserName = "sdkuser";
        GameRun.Boot(dataRoot);

        // The login screen logs in through the SDK by itself once it is open.
        GameRun.Until(() => GameRun.Login.State == LoginState.PlatformLoginSuccess, "the platform login");
        Assert.Contains("Login", string.Join(",", Sdk.SDKManager.Calls));
        Assert.DoesNotMatch("userName|loginButton|quickStartBtn|Tencent", GameRun.Run("dump UI Root (Login)/LoginPanel"));

        // The screen takes start-game clicks at least restoreCanStartGame seconds apart.
        GameRun.Until(() => Time.realtimeSinceStartup > 4f, "the start button to accept clicks");
        Assert.Null(GameRun.Run("click " + GameRun.PLATFORM_LOGIN_PANEL + "startGameBtnPlatform"));
        GameRun.Until(() => GameRun.Login.State == LoginState.LoginSuccessNoPlayer, "the game-server login");
        ReqPlatFormLoginMessage req = (ReqPlatFormLoginMessage)Boot.Server.Received.Find(m => m is ReqPlatFormLoginMessage);
        // The game-server login carries the SDK's user name as its user id.
        Assert.Equal("sdkuser", req.UserId);
    }

    [Fact]
    public void DroppedConnectionReconnectsAndLogsInAgain()
    {
        LogInToGameStart();
        Assert.Equal(1, LoginRequests());

        // Closing the account's session on the server side simulates the drop. The state must
        // first fall below GameStart, then return, with a second login request.
        Boot.Server.World.FindAccount("tester").Session.Close();
        GameRun.Until(() => GameRun.Login.State < LoginState.GameStart, "the drop");
        GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the reconnect");
        Assert.Equal(2, LoginRequests());
    }

    [Fact]
    public void ServerRestartedOnItsPortsGetsAFullLoginAndThePlayersActorBack()
    {
        GameServer.Server first = new GameServer.Server();
        GameServer.Server second = new GameServer.Server();
        first.Start();
        try
        {
            // Starts the game against this private server instead of the default one, so the tests
            // can stop and replace it.
            Boot.Start(first.BaseUrl);
            GameRun.LoginAs("tester", "123456");
            GameRun.Until(() => GameRun.Run("dump UI Root (Main)/HUDRoot").Contains("\"Lv.12 Tester\""), "the player's plate");

            first.Stop();
            GameRun.Until(() => GameRun.Login.State < LoginState.GameStart, "the drop");
            // The replacement listens on the first server's HTTP and TCP ports, so the client
            // reconnects to the same address.
            second.Start(new Uri(first.BaseUrl).Port, first.TcpPort);
            GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the login again");
            // The login against the new server must be a full one, not a rapid one.
            Assert.False(GameRun.Login.IsRapidLogin);
            // A despawned actor leaves the scene a second later.
            GameRun.Frames(30);
            Assert.Contains("\"Lv.12 Tester\"", GameRun.Run("dump UI Root (Main)/HUDRoot"));
            Assert.NotNull(LevelManager.Instance.PlayerController);
        }
        finally
        {
            first.Stop();
            second.Stop();
        }
    }

    [Fact]
    public void SecondLoginElsewhereKicksAndLogsOut()
    {
        LogInToGameStart();
        GameRun.Until(() => LevelManager.Instance.IsMainLevel, "the main level");

        using (TcpClient other = new TcpClient("127.0.0.1", Boot.Server.TcpPort))
        {
            ReqLoginMessage req = new ReqLoginMessage();
            req.ServerId = 37;
            req.Name = "tester";
            req.Password = "123456";
            req.GameVersion = "1.0.0";
            // A second login with the same account from a raw socket triggers the kick notice,
            // language string 5626; the socket is closed once the notice is up.
            Send(other.GetStream(), req);
            GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the kick notice");
        }
        Assert.Contains(LanUtil.GetLanStr(5626), GameRun.Run("dump UI Root/UI Root Shared(Clone)/AlertMessage(Clone)"));

        // Accepting the notice logs out, back to the login scene with the state below
        // LoginSuccessNoPlayer.
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => LevelManager.Instance.IsLoginLevel, "the login scene");
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        Assert.True(GameRun.Login.State < LoginState.LoginSuccessNoPlayer);
    }

    internal static void Send(NetworkStream stream, Message msg)
    {
        // Frame layout: a 4-byte length equal to 4 plus the JSON size (covering the id and body,
        // not itself), a 4-byte message id, then the UTF-8 JSON. For example, 10 bytes of JSON
        // give an 18-byte frame with length 14.
        byte[] json = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(msg));
        byte[] frame = new byte[8 + json.Length];
        WriteInt(frame, 0, 4 + json.Length);
        WriteInt(frame, 4, MessageIdTable.GetId(msg.GetType().Name));
        Array.Copy(json, 0, frame, 8, json.Length);
        stream.Write(frame, 0, frame.Length);
    }

    private static void WriteInt(byte[] buffer, int offset, int value)
    {
        // Writes the value big-endian, most significant byte first; 14 becomes 00 00 00 0E.
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)(value >> 16);
        buffer[offset + 2] = (byte)(value >> 8);
        buffer[offset + 3] = (byte)value;
    }

    [Fact]
    public void DebugLoginScriptLogsInAndCreatesItsPlayer()
    {
        // A debug build's login scene holds the script; the server list is fetched again once it
        // listens.
        UnityAction<Scene, LoadSceneMode> addScript = (scene, mode) =>
        {
            if (scene.name != Boot.LOGIN_SCENE)
            {
                return;
            }
            // The object stays inactive while the component is added, so its account and player
            // names are already set when activation runs the component's Awake and OnEnable.
            GameObject go = new GameObject("DebugLogin");
            go.SetActive(false);
            DebugLoginScript script = go.AddComponent<DebugLoginScript>();
            script._accountName = "debugger";
            script._playerName = "Debugger";
            go.SetActive(true);
            GameRun.Login.GetServerList();
        };
        // sceneLoaded is static, so the handler is removed in finally to keep later boots from
        // adding the script.
        SceneManager.sceneLoaded += addScript;
        try
        {
            GameRun.Boot();
            GameRun.Until(() => GameRun.Login.State == LoginState.GameStart, "the game start");
        }
        finally
        {
            SceneManager.sceneLoaded -= addScript;
        }
        Assert.Equal("Debugger", ((ReqCreatePlayerMessage)Boot.Server.Received.Find(m => m is ReqCreatePlayerMessage)).Name);
    }

    [Fact]
    public void GmReconnectLogsInAgain()
    {
        LogInToGameStart();
        GameObject go = new GameObject("GM");
        // The GM component is attached to a new object in the running game; its ReconnectServer
        // must produce exactly one more login request and end back at GameStart.
        GMCommand gm = go.AddComponent<GMCommand>();

        gm.ReconnectServer();
        GameRun.Until(() => LoginRequests() == 2 && GameRun.Login.State == LoginState.GameStart, "the reconnect");
    }
}
