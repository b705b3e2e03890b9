/*
 * Launches the game with Boot.Start against temporary update folders, data roots and the game
 * server, and checks several areas: the launch-time hot update and the store prompt, sub-package
 * downloads by player level, the resource update panel and its reward, startup log posting,
 * speed-hack reports, the quit prompt, channel SDK calls and voice input. UpdateFolder writes a
 * server's version.txt and its files. ListLine formats one resources list entry with a size and a
 * CRC. SdkDataRoot makes a data folder that selects the channel SDK. The class has no constructor,
 * so each test starts its own launch, and Dispose resets the SDK user name before stopping.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using System.Text;
using UnityEngine;
using Xunit;

// Hot update at launch, sub-packages, background resource update and reward, startup
// telemetry, anti-cheat, voice input, quit and restart.
public class UpdateTests : IDisposable
{
    /// <summary>
    /// Root of the update panel, which sits under its own UI root, apart from the login and main
    /// roots.
    /// </summary>
    private const string PANEL = "UI Root Updating(Clone)/GameUpdatePanel/";

    public void Dispose()
    {
        // The voice test changes the static user name, so it is put back before the next test.
        Sdk.SDKManager.UserName = "player";
        GameRun.Stop();
    }

    /// <summary>An update server folder whose version has the given resources: path and text each.</summary>
    private static string UpdateFolder(string resourceVersion, params string[] files)
    {
        // A new GUID folder for each call keeps launches from seeing each other's files.
        string folder = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // AppVersion stays 1 here; the store test rewrites this file with 2 to trigger a full
        // update.
        File.WriteAllText(Path.Combine(folder, "version.txt"), "{\"AppVersion\":1,\"ResourceVersion\":\"" + resourceVersion + "\"}");
        // files alternates path and text, so an odd count throws on files[i + 1]; e.g.
        // ("Package0/a.txt", "a") writes one file whose text is "a".
        for (int i = 0; i < files.Length; i += 2)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, files[i])));
            File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
        }
        return folder;
    }

    /// <summary>A data folder whose Config/PlatformConfig.txt chooses the channel SDK.</summary>
    private static string SdkDataRoot()
    {
        string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(data, "persistent", "Config"));
        // A launch given this data root reads the single word SDK from this file and picks the
        // channel SDK.
        File.WriteAllText(Path.Combine(data, "persistent", "Config", "PlatformConfig.txt"), "SDK");
        return data;
    }

    private static void SdkLogIn()
    {
        GameRun.Until(() => GameRun.Login.State == LoginState.PlatformLoginSuccess, "the platform login");
        // The start button ignores clicks until four seconds of real time have passed, so the wait
        // comes before the click.
        GameRun.Until(() => Time.realtimeSinceStartup > 4f, "the start button to accept clicks");
        Assert.Null(GameRun.Run("click " + GameRun.PLATFORM_LOGIN_PANEL + "startGameBtnPlatform"));
    }

    private static string ListLine(string path, string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(text);
        uint crc = (uint)new Ionic.Crc.CRC32().GetCrc32(new MemoryStream(data));
        // One resources list line: the path, the field 2, the byte length and the CRC-32 of the
        // UTF-8 text as eight lowercase hex digits; e.g. "news" is 4 bytes, so its line starts
        // "Package0/Config/News.txt 2 4 ".
        return string.Format("{0} 2 {1} {2:x8}\n", path, data.Length, crc);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void NewerVersionDownloadsRetriesAMissingFileThenStarts(bool subPackBuild)
    {
        // The server's list names two files of the first package, one of them missing from the server.
        string folder = UpdateFolder("2", "Package0/Config/News.txt", "news");
        File.WriteAllText(Path.Combine(folder, "resources_2.txt"),
            ListLine("Package0/Config/News.txt", "news") + ListLine("Package0/Sound.bytes", "sound"));
        // The last argument selects the sub-package build; the theory runs both builds.
        global::Boot.Start(null, null, folder, subPackBuild);

        // The update halts on the file-error prompt that names Sound.bytes, while News.txt, which
        // the server has, is already in persistent data and the login screen has not opened.
        GameRun.Until(() => GameObject.Find(PANEL + "filesErrorObj") != null, "the file-error prompt");
        string panel = GameRun.Run("dump " + PANEL.TrimEnd('/'));
        Assert.Contains("stateLab  label: \"Downloading resources\"", panel);
        // Both files are only a few bytes, so their sizes in MB round to 0.00.
        Assert.Contains("progressDesLab  label: \"0.00MB/0.00MB\"", panel);
        Assert.Contains("Package0/Sound.bytes", GameRun.Run("dump " + PANEL + "filesErrorObj/filesContentLab"));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Package0/Config/News.txt")));
        Assert.False(GameRun.IsOpened("UI Root (Login)/LoginPanel"));

        // Its confirm button tries again once the file is there.
        File.WriteAllText(Path.Combine(folder, "Package0", "Sound.bytes"), "sound");
        // The retry succeeds only because the missing file was written just before the click.
        Assert.Null(GameRun.Run("click " + PANEL + "filesErrorObj/reUpdateBtn"));
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        Assert.Equal("sound", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Package0/Sound.bytes")));
        // The plain build writes each dll's .cfg ("null" for one the list lacks); the sub-package build, only for a listed one.
        Assert.Equal(!subPackBuild, File.Exists(Path.Combine(Application.persistentDataPath, "Assembly-CSharp.dll.cfg")));
    }

    [Fact]
    public void NewerAppSendsThePlayerToTheStoreAndDoesNotStart()
    {
        string folder = UpdateFolder("1.0.0");
        // AppVersion 2 with a NewAppUrl calls for a full update from the store instead of a
        // resource update.
        File.WriteAllText(Path.Combine(folder, "version.txt"), "{\"AppVersion\":2,\"ResourceVersion\":\"1.0.0\",\"NewAppUrl\":\"market://details?id=game\"}");
        global::Boot.Start(null, null, folder);
        GameRun.Until(() => GameObject.Find(PANEL + "confirmObj/confirmLab") != null
            && GameObject.Find(PANEL + "confirmObj/confirmLab").GetComponent<UILabel>().text.StartsWith("A new version"), "the full-update notice");
        // The no-wifi notice's button, which would start the game, is hidden with its notice.
        Assert.NotNull(GameRun.Run("click " + PANEL + "noWifiObj/openWifiBtn"));
        Assert.Null(GameRun.Run("click " + PANEL + "confirmObj/confirmBtn"));
        // The last opened URL is the NewAppUrl from version.txt.
        Assert.Equal("market://details?id=game", Application.OpenedUrls[Application.OpenedUrls.Count - 1]);
        GameRun.Frames(20);
        // Twenty frames later the login root still does not exist, so the game did not go on to
        // start.
        Assert.Null(GameObject.Find("UI Root (Login)"));
    }

    private static void LogInToMainLevel()
    {
        // This class has no constructor, so the helper boots the game itself before logging in.
        global::Boot.Start();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && UIManager.Instance.IsUIGroupLoaded, "the main level");
    }

    [Fact]
    public void PackageThePlayerLevelNeedsIsForcedRetriedThenTheRewardIsPaid()
    {
        // Level 25 needs Package1, which the launch of a new install leaves; Package2 lacks a file.
        string folder = UpdateFolder("2", "Package0/a.txt", "a", "Package1/b.txt", "b");
        File.WriteAllText(Path.Combine(folder, "resources_2.txt"), ListLine("Package0/a.txt", "a")
            + ListLine("Package1/b.txt", "b") + ListLine("Package2/c.txt", "c"));
        global::Boot.Start(null, null, folder);
        GameServer.Player player = Boot.Server.World.FindAccount("tester").Players[0];
        // The level is set on the server's player before login, so the client logs in at level 25.
        player.Level = 25;
        int gold = player.Gold;
        GameRun.LoginAs("tester", "123456");
        string panel = "UI Root/UI Root Main(Clone)/ResourceUpdatePanel(Clone)/";
        GameUpdate.ResourceUpdateManager resourceMgr = GameUpdate.ResourceUpdateManager.Instance;
        // The forced update fetches Package1 but fails on Package2's missing c.txt.
        GameRun.Until(() => resourceMgr.UpdateResult == GameUpdate.ResourceUpdateResult.UpdatingResourceFailed, "the forced update");
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.ResourceUpdatePanel), "the update panel");
        Assert.Equal("b", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Package1/b.txt")));
        // Package0 came at launch, so two packages remain: Package1 is done and Package2 failed,
        // which reads 1/2.
        Assert.Contains("label: \"1/2\"", GameRun.Run("dump " + panel + "progressLab"));
        Assert.False(GameSubPackManager.Instance.AllResourceUpdateSuccessed);
        // No reward button is shown while the update is incomplete.
        Assert.Null(GameObject.Find(panel + "rewardBtn"));

        // Its update button tries again; with the file there, the game asks for a restart.
        File.WriteAllText(Directory.CreateDirectory(Path.Combine(folder, "Package2")).FullName + "/c.txt", "c");
        // RestartCount is sampled so the wait below can detect exactly one more restart.
        int restarts = Sdk.RestartUtil.RestartCount;
        Assert.Null(GameRun.Run("click " + panel + "updateBtn"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the restart notice");
        Assert.Equal("c", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Package2/c.txt")));
        Assert.True(GameSubPackManager.Instance.AllResourceUpdateSuccessed);
        // The retry counts only the package that was still missing, hence 1/1.
        Assert.Contains("label: \"1/1\"", GameRun.Run("dump " + panel + "progressLab"));
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => Sdk.RestartUtil.RestartCount == restarts + 1, "the restart");

        // The reward is paid once and shown.
        Assert.Contains("label: \"Gold x100\"", GameRun.Run("dump " + panel + "rewardLab"));
        Assert.Null(GameRun.Run("click " + panel + "rewardBtn"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.RewardPanel), "the reward shown");
        // The click credits 100 gold on the server at once; the client's player info catches up
        // afterwards, so it is polled.
        Assert.Equal(gold + 100, player.Gold);
        GameRun.Until(() => GameManager.Instance.MainPlayer.PlayerInfo.Gold == gold + 100, "the gold");
        // HasReward goes false and the button goes away, so the reward cannot be claimed twice.
        Assert.False(GameSubPackManager.Instance.HasReward);
        Assert.Null(GameObject.Find(panel + "rewardBtn"));
    }

    [Fact]
    public void DetectedSpeedHackIsReportedToTheServer()
    {
        LogInToMainLevel();
        CodeStage.AntiCheat.Detectors.SpeedHackDetector.Detect();
        GameServer.Player player = Boot.Server.World.FindAccount("tester").Players[0];
        // The detection reaches the server's player as a single hack type.
        GameRun.Until(() => player.HackTypes.Count == 1, "the report");
        Assert.Equal((int)CheatType.SpeedHack, player.HackTypes[0]);
    }

    [Fact]
    public void StartupStepsArePostedToTheLogSinkWithTheGameVersion()
    {
        // A launch of its own (the log writer lives as long as the process) against this server.
        GameServer.Server server = new GameServer.Server();
        server.Start();
        string data = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet");
        // Runs Host.dll under dotnet with the server URL and a new data root; commands go in on
        // stdin and stdout is redirected.
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
        start.ArgumentList.Add("--server");
        start.ArgumentList.Add(server.BaseUrl);
        start.ArgumentList.Add("--data");
        start.ArgumentList.Add(data);
        start.RedirectStandardInput = true;
        start.RedirectStandardOutput = true;
        try
        {
            using (Process host = Process.Start(start))
            {
                // Up to 400 rounds of two frames and a 50 ms sleep, about 20 s, stopping once
                // three records have arrived.
                for (int i = 0; i < 400 && server.LogRecords.Count < 3; ++i)
                {
                    host.StandardInput.WriteLine("frames 2");
                    System.Threading.Thread.Sleep(50);
                }
                host.StandardInput.WriteLine("quit");
                // stdout is drained before WaitForExit so the host cannot block on a full pipe.
                host.StandardOutput.ReadToEnd();
                host.WaitForExit();
            }
            JObject[] records = server.LogRecords.ConvertAll(JObject.Parse).ToArray();
            Assert.True(records.Length >= 3);
            for (int i = 0; i < records.Length; ++i)
            {
                // Records arrive in step order starting at 1, and each carries game version 1.0.0.
                Assert.Equal(i + 1, (int)records[i]["Step"]);
                Assert.Equal("1.0.0", (string)records[i]["GameVersion"]);
            }
            // HttpLogCache.txt is expected under the data root's persistent Cache folder after the
            // host has quit.
            Assert.True(File.Exists(Path.Combine(data, "persistent", "Cache", "HttpLogCache.txt")));
        }
        finally
        {
            // Stopped in finally, so a failed assertion does not leave the server running.
            server.Stop();
        }
    }

    [Fact]
    public void BackKeyQuitAsksThenQuits()
    {
        // On a channel SDK without an exit dialog of its own, the game asks.
        global::Boot.Start(null, SdkDataRoot());
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        QuitGameUtil.QuitGame();
        Assert.Contains("QuitGame", Sdk.SDKManager.Calls);
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the confirm");
        // The SDK's QuitGame is called first; the game's own confirm then opens, and nothing quits
        // until Yes is clicked.
        Assert.False(Engine.QuitRequested);
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => Engine.QuitRequested, "the quit");
    }

    [Fact]
    public void SubPackageBuildFetchesTheFirstPackageThenTheOnesThePlayerLevelUnlocks()
    {
        // All three packages are on the server, and no resources list is written for this version.
        string folder = UpdateFolder("2", "Package0/a.txt", "a", "Package1/b.txt", "b", "Package2/c.txt", "c");
        global::Boot.Start(null, null, folder, true);
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/LoginPanel"), "the login screen");
        string persistent = Application.persistentDataPath;
        Assert.True(File.Exists(Path.Combine(persistent, "Package0/a.txt")));
        // The sub-package build fetches only Package0 at launch.
        Assert.False(File.Exists(Path.Combine(persistent, "Package1/b.txt")));

        // In the main level the player's level (12, past the first threshold) brings the rest.
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameSubPackManager.Instance.AllResourceUpdateSuccessed, "the other packages");
        Assert.Equal("c", File.ReadAllText(Path.Combine(persistent, "Package2/c.txt")));
        // The cache file holds the level thresholds exactly as [10,20,30].
        Assert.Equal("[10,20,30]", File.ReadAllText(Path.Combine(persistent, "Cache/SubLevelCache.txt")));
        Assert.True(GameSubPackManager.Instance.ContinueGame);
    }

    [Fact]
    public void ChannelSdkConnectorReportsTheRoleAtGameStart()
    {
        // Calls is static and keeps entries from earlier launches, so it is cleared first.
        Sdk.SDKManager.Calls.Clear();
        global::Boot.Start(null, SdkDataRoot());
        SdkLogIn();
        // The calls are checked only after the game-server login succeeds with no player yet.
        GameRun.Until(() => GameRun.Login.State == LoginState.LoginSuccessNoPlayer, "the game-server login");

        string calls = string.Join("\n", Sdk.SDKManager.Calls);
        Assert.Contains("Init", calls);
        Assert.Contains("SendStatisticsEvent 2", calls);
        Assert.Contains("SendStatisticsEvent 3", calls);
    }

    [Fact]
    public void HeldVoiceButtonListensAndPutsTheRecognisedTextInTheChatInput()
    {
        // Dispose sets this back to "player".
        Sdk.SDKManager.UserName = "voicer";
        global::Boot.Start(null, SdkDataRoot());
        SdkLogIn();
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && UIManager.Instance.IsUIGroupLoaded, "the main level");
        Assert.True(UIManager.Instance.OpenPanel(PanelType.ChatPanel));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.ChatPanel), "the chat panel");
        string panel = "UI Root/UI Root Main(Clone)/ChatPanel(Clone)/";
        VoiceSliderPanel slider = GameObject.Find(panel.TrimEnd('/')).GetComponent<ChatPanel>().voiceSliderPanel;

        GameObject.Find(panel + "voiceBtn").SendMessage("OnPress", true);
        Sdk.SogoVoice.ReportVolume(60);
        // A reported volume of 60 shows as 0.6 on the slider while the button is held.
        GameRun.Until(() => slider.slider.value == 0.6f, "the volume");
        Assert.True(slider.gameObject.activeSelf);
        GameObject.Find(panel + "voiceBtn").SendMessage("OnPress", false);
        // Releasing the button hides the slider at once, before any result arrives.
        Assert.False(slider.gameObject.activeSelf);
        Sdk.SogoVoice.ReportResult("see you at the arena");
        // The recognised text, reported after release, fills the chat input.
        GameRun.Until(() => GameObject.Find(panel + "chatInput").GetComponent<UIInput>().value == "see you at the arena", "the text");

        Assert.Null(GameRun.Run("click " + panel + "sendBtn"));
        // The sent line is checked in the chat list as it comes back from the server with a name
        // prefix before the colon.
        GameRun.Until(() => GameRun.Run("dump " + panel + "chatTextList").Contains(": see you at the arena"), "the line back from the server");
    }
}
