/*
 * Logs in through the real login screen and then checks the main scene: system buttons that unlock
 * with level, other players' name plates, profile actions (friend, block, whisper), red dots,
 * item-tip links, loading tips, the challenge countdown, and actors with what follows them.
 * Server-side changes are made either by calling Boot.Server.World directly or by sending messages
 * on an account's Session. The client is then run frame by frame until the UI reflects them. Other
 * players are raw TCP clients that write frames with SessionTests.Send, and NextChat reads frames
 * back through GameServer.Session.
 */
using System;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The menu scene's characters, the system grid, red dots, the main scene and the way into every
// system: the main screen after login; other players' profiles (friends, blacklist) and whispers.
public class MainSceneTests : IDisposable
{
    /// <summary>
    /// Parent of the system buttons; a system counts as unlocked when GRID plus its name can be
    /// found.
    /// </summary>
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    private const string HUD = "UI Root (Main)/HUDRoot";

    public void Dispose()
    {
        GameRun.Stop();
    }

    /// <summary>
    /// Waits for the main screen and for the main UI group, because later panel paths all sit under
    /// "UI Root/UI Root Main(Clone)".
    /// </summary>
    private static void LogInToMainScene(string account = "tester")
    {
        GameRun.Boot();
        GameRun.LoginAs(account, "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null, "the main screen");
        GameRun.Until(() => GameObject.Find("UI Root/UI Root Main(Clone)") != null, "the main UI group");
    }

    [Fact]
    public void LockedSystemButtonAppearsOnLevelUpAndOpensItsPanel()
    {
        LogInToMainScene();
        // At the account's starting level the Pet button is absent; the level change below is what
        // must make it appear.
        Assert.Null(GameObject.Find(GRID + "Pet"));

        // Players are looked up by account and by server id 37, the same id the login requests
        // carry.
        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        Boot.Server.World.SetLevel(player, 20);
        GameRun.Until(() => GameObject.Find(GRID + "Pet") != null, "the pet button");

        Assert.Null(GameRun.Run("click " + GRID + "Pet"));
        GameRun.Until(() => GameRun.IsOpened("UI Root/UI Root Main(Clone)/PetPanel(Clone)"), "the pet panel");
    }

    [Fact]
    public void ServersPlayersStandInTheSceneAndANewcomerJoinsAndChats()
    {
        LogInToMainScene();
        // Plates read "Lv.N Name"; the wait is for the seeded rival's plate, and the checks that
        // follow read the local player's plate and title from the same dump.
        GameRun.Until(() => GameRun.Run("dump " + HUD).Contains("\"Lv.18 Rival\""), "the seeded player's plate");
        Assert.Contains("\"Lv.12 Tester\"", GameRun.Run("dump " + HUD));
        Assert.Contains("playerLabTitle  label: \"Novice\"", GameRun.Run("dump " + HUD));
        Assert.Equal(ControllMode.Gesture, LevelManager.Instance.PlayerController.ControllMode);

        // The newcomer logs in over its own socket and creates its player; the using block closes
        // that socket when the test ends.
        using (TcpClient other = LogInElsewhere("newcomer", "pw", "Newcomer"))
        {
            GameRun.Until(() => GameRun.Run("dump " + HUD).Contains("\"Lv.1 Newcomer\""), "the newcomer's plate");

            SendChat(other, "hello");
            // A chat sent by another client shows in the preview as "name: content".
            GameRun.Until(() => GameRun.Run("dump " + Boot.MAIN_SCREEN + "/ChatPreview").Contains("\"Newcomer: hello\""), "the chat preview");
        }
    }

    /// <summary>Another player's client: logs in (and makes its player when named) over TCP.</summary>
    private static TcpClient LogInElsewhere(string account, string password, string newPlayer = null)
    {
        // Connects straight to the server's TCP port, without the game client; the 30 s receive
        // timeout bounds how long a read on this socket can wait, so a missing reply cannot hang
        // the test.
        TcpClient other = new TcpClient("127.0.0.1", Boot.Server.TcpPort);
        other.ReceiveTimeout = 30000;
        ReqLoginMessage login = new ReqLoginMessage();
        login.ServerId = 37;
        login.Name = account;
        login.Password = password;
        login.GameVersion = "1.0.0";
        // Requests are written back to back without waiting for replies; the create request
        // follows the login only when a player name is given.
        SessionTests.Send(other.GetStream(), login);
        if (newPlayer != null)
        {
            ReqCreatePlayerMessage create = new ReqCreatePlayerMessage();
            create.Name = newPlayer;
            SessionTests.Send(other.GetStream(), create);
        }
        return other;
    }

    private static void SendChat(TcpClient other, string content)
    {
        ReqChatMessage chat = new ReqChatMessage();
        chat.Content = content;
        SessionTests.Send(other.GetStream(), chat);
    }

    /// <summary>The next chat line that client gets, as "name: content".</summary>
    private static string NextChat(TcpClient other)
    {
        // Wraps the socket only to read frames. Every frame whose id is not the chat response is
        // skipped, and null comes back once ReadFrame returns false.
        GameServer.Session reader = new GameServer.Session(other);
        int id;
        string json;
        while (reader.ReadFrame(out id, out json))
        {
            // Ids are resolved by type name through MessageIdTable, the same way Send stamps them.
            if (id == MessageIdTable.GetId("ResChatMessage"))
            {
                ResChatMessage chat = Newtonsoft.Json.JsonConvert.DeserializeObject<ResChatMessage>(json);
                return chat.PlayerName + ": " + chat.Content;
            }
        }
        return null;
    }

    private const string PROFILE = "UI Root/UI Root Main(Clone)/OtherPlayerInfo(Clone)";

    private static void OpenRivalsProfile()
    {
        // Find takes the first plate with a check button, which these tests expect to be Rival's.
        GameRun.Until(() => GameObject.Find(HUD + "/PlayerHeadPanel(Clone)/checkBtn") != null, "the other player's plate");
        Assert.Null(GameRun.Run("click " + HUD + "/PlayerHeadPanel(Clone)/checkBtn"));
        GameRun.Until(() => GameRun.IsOpened(PROFILE), "the player's details");
    }

    [Fact]
    public void HeadPanelCheckShowsThePlayersDetailsAndBefriendsThenBlocksHim()
    {
        LogInToMainScene();
        OpenRivalsProfile();
        Assert.Contains("labName  label: \"Rival\"", GameRun.Run("dump " + PROFILE));
        Assert.Contains("labFightCapacity  label: \"1250\"", GameRun.Run("dump " + PROFILE));

        // Blocking a stranger asks first; "no" leaves him be.
        const string ALERT = "UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/";
        // Blocking someone who is not a friend asks with string 5007 filled with his name;
        // answering "no" must leave the server's blacklist empty, as checked below.
        Assert.Null(GameRun.Run("click " + PROFILE + "/addBlackBtn"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the block question");
        Assert.Contains(string.Format(LanUtil.GetLanStr(5007), "Rival"), GameRun.Run("dump " + ALERT + "labItemNotice"));
        Assert.Null(GameRun.Run("click " + ALERT + "btnItemNoChoice"));

        FriendMgr friends = GameManager.Instance.FriendMgr;
        GameServer.Player tester = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        long rivalId = Boot.Server.World.FindAccount("rival").FindPlayer(37).PlayerId;
        Assert.Null(GameRun.Run("click " + PROFILE + "/addFriendBtn"));
        // The friend is confirmed through the client's FriendMgr, using the id the server assigned
        // to Rival.
        GameRun.Until(() => friends.IsInRelationshipList(RelationshipType.FriendsList, rivalId), "the new friend");
        Assert.Empty(tester.BlackList);

        // Blocking a friend asks otherwise, and takes him off the friends.
        GameRun.Until(() => !UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the question closed");
        // The wait just above, for the first question to close, lets the next IsPanelOpend wait
        // see the new question rather than the old one.
        Assert.Null(GameRun.Run("click " + PROFILE + "/addBlackBtn"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the block question");
        // For a friend the question is string 129367 instead, with no name filled in.
        Assert.Contains(LanUtil.GetLanStr(129367), GameRun.Run("dump " + ALERT + "labItemNotice"));
        Assert.Null(GameRun.Run("click " + ALERT + "btnItemYesChoice"));
        GameRun.Until(() => friends.IsInRelationshipList(RelationshipType.BlackList, rivalId), "the blocked player");
        Assert.False(friends.IsInRelationshipList(RelationshipType.FriendsList, rivalId));
        // Both sides must agree: the server moved Rival from the friends list to the blacklist,
        // and the profile shows its blocked marker.
        Assert.Equal(new[] { rivalId }, tester.BlackList);
        Assert.Empty(tester.FriendsList);
        Assert.True(GameObject.Find(PROFILE).GetComponent<OtherPlayerInfo>().blackObj.activeSelf);
    }

    [Fact]
    public void WhisperFromTheProfileReachesThatPlayerAlone()
    {
        LogInToMainScene();
        // Rival logs into his existing player, while the newcomer also creates one.
        using (TcpClient rival = LogInElsewhere("rival", "123456"))
        using (TcpClient newcomer = LogInElsewhere("newcomer", "pw", "Newcomer"))
        {
            long rivalId = Boot.Server.World.FindAccount("rival").FindPlayer(37).PlayerId;
            // Waits until the client has Rival's info with OfflineTime -1, the value this wait
            // takes as online; only then is the profile opened.
            GameRun.Until(() => GameManager.Instance.MainSceneMgr.GetOtherPlayerInfoById(rivalId) != null
                && GameManager.Instance.MainSceneMgr.GetOtherPlayerInfoById(rivalId).OfflineTime == -1, "Rival online");
            OpenRivalsProfile();
            Assert.Null(GameRun.Run("click " + PROFILE + "/chatBtn"));
            const string CHAT = "UI Root/UI Root Main(Clone)/ChatPanel(Clone)";
            GameRun.Until(() => GameRun.IsOpened(CHAT), "the chat screen");
            Assert.Null(GameRun.Run("input \"" + CHAT + "/chatInput\" psst"));
            Assert.Null(GameRun.Run("click " + CHAT + "/sendBtn"));

            // The whisper typed as "psst" reaches Rival as "Tester: psst".
            Assert.Equal("Tester: psst", NextChat(rival));
            // The newcomer's next line is his own: the whisper never came to him.
            SendChat(newcomer, "ping");
            // NextChat returns the first chat frame on the newcomer's socket, so any earlier
            // whisper would be read here instead of his own ping.
            Assert.Equal("Newcomer: ping", NextChat(newcomer));
        }
    }

    [Fact]
    public void CharactersRedDotShowsWhileALockedCharactersPiecesAreAllCollected()
    {
        // Logs in as rival, a different account from the other tests.
        LogInToMainScene("rival");
        GameRun.Until(() => GameObject.Find(GRID + "Character/Infotip") != null, "the character button");
        // The red dot is the tipRoot child of the button's Infotip; its activeSelf is the state
        // being checked.
        GameObject dot = GameObject.Find(GRID + "Character/Infotip").transform.Find("tipRoot").gameObject;
        Assert.False(dot.activeSelf);

        GameServer.Session session = Boot.Server.World.FindAccount("rival").Session;
        ResItemInfoMessage res = new ResItemInfoMessage();
        // With these numbers, 10 of item 2001 turns the dot on and 9 turns it off again; the same
        // message object is reused with only the count changed.
        res.ItemList = new System.Collections.Generic.List<ItemInfo> { new ItemInfo { ItemId = 2001, ItemCount = 10 } };
        session.Send(res);
        GameRun.Until(() => dot.activeSelf, "the red dot");
        res.ItemList[0].ItemCount = 9;
        session.Send(res);
        GameRun.Until(() => !dot.activeSelf, "no red dot");
    }

    [Fact]
    public void ItemTipsDropLinkOpensItsSystem()
    {
        LogInToMainScene();
        // The tip's link leads to the lottery, so the wait is for that system to be available
        // first.
        GameRun.Until(() => GameObject.Find(GRID + "Lottery") != null, "the lottery system");

        // Opens the detail tips for item 2001 directly, the same item as in the red-dot test,
        // whose name shows as "Swordsman".
        ItemIconInfo.ShowTipsPanel(ItemTipsType.DetailTips, 2001);
        const string PANEL = "UI Root/UI Root Main(Clone)/ItemTipsPanel(Clone)";
        GameRun.Until(() => GameRun.IsOpened(PANEL), "the item tips");
        Assert.Contains("labItemName  label: \"Swordsman\"", GameRun.Run("dump " + PANEL));
        GameRun.Frames(2);

        // Clicks the button of the first link entry cloned from the template.
        Assert.Null(GameRun.Run("click " + PANEL + "/gridLink/linkTemplate(Clone)/btnLink"));
        GameRun.Until(() => GameRun.IsOpened("UI Root/UI Root Main(Clone)/LotteryPanel(Clone)"), "the lottery panel");
    }

    [Fact]
    public void LoadingTipsComeFromThePlayersLevelBand()
    {
        GameRun.Boot();
        // Only boots the game; no login is needed to draw tips.
        GameRun.Until(() => GameManager.Instance.TipsMgr != null, "the game systems");
        TipsMgr tips = GameManager.Instance.TipsMgr;
        // Draws are random, so each band is sampled 20 times: level 5 may only yield 140001 or
        // 140002, while levels 30 and 90 may only yield 140001 or 140003.
        for (int i = 0; i < 20; ++i)
        {
            Assert.Contains(tips.GetRandTips(5), new[] { 140001, 140002 });
            Assert.Contains(tips.GetRandTips(30), new[] { 140001, 140003 });
            Assert.Contains(tips.GetRandTips(90), new[] { 140001, 140003 });
        }
    }

    [Fact]
    public void LimitTimeChallengeCountdownShowsTheNearestEnd()
    {
        LogInToMainScene();
        const string LABEL = Boot.MAIN_SCREEN + "/LimitTimeChallengeNotice/countDownLab";
        GameRun.Until(() => GameObject.Find(LABEL) != null, "the countdown");
        // The seeded challenge leaves a bit over an hour, so the label starts "01:0".
        Assert.StartsWith("01:0", GameObject.Find(LABEL).GetComponent<UILabel>().text);

        GameServer.Session session = Boot.Server.World.FindAccount("tester").Session;
        ResLimitTimeChallengeInfoMessage res = new ResLimitTimeChallengeInfoMessage();
        res.Challenges = new System.Collections.Generic.List<LimitTimeChallengeInfo>();
        // Of 3725 s and 2 s, the label shows the nearer one, so it reaches "00:01". Once that one
        // runs out it switches to 3725 s (1 h 2 min 5 s), again starting "01:0".
        res.Challenges.Add(new LimitTimeChallengeInfo { ChallengeId = 1, LeftTime = 3725 });
        res.Challenges.Add(new LimitTimeChallengeInfo { ChallengeId = 2, LeftTime = 2 });
        session.Send(res);
        GameRun.Until(() => GameObject.Find(LABEL).GetComponent<UILabel>().text == "00:01", "the nearer challenge");
        GameRun.Until(() => GameObject.Find(LABEL).GetComponent<UILabel>().text.StartsWith("01:0"), "the nearer challenge's end");

        res.Challenges.Clear();
        session.Send(res);
        // An empty challenge list removes the countdown label altogether.
        GameRun.Until(() => GameObject.Find(LABEL) == null, "no countdown");
    }

    [Fact]
    public void ActorsAreBuiltAtTheirPlacesWithPlatesKnivesAndPetsFollowingThem()
    {
        LogInToMainScene();
        GameRun.Until(() => LevelManager.Instance.PlayerController != null, "the player's actor");
        GameRun.Frames(2);
        Transform actor = LevelManager.Instance.PlayerController.transform;
        Assert.Equal(Vector3.zero, actor.position);
        Assert.Equal(SortingLayers.PLAYER, actor.GetComponent<ActorBasicStateLite>().SortingLayerName);

        PlayerHeadPanel plate = GameObject.Find(HUD + "/PlayerHeadPanel(Clone)").GetComponent<PlayerHeadPanel>();
        Assert.Same(actor, plate.followTarget.Target);
        // The plate follows the actor, held 2 units above its position.
        Assert.Equal(actor.position + new Vector3(0f, 2f, 0f), plate.followTarget.transform.position);

        // Rival's knife follows his actor.
        ActorFollow knife = null;
        // The assignment inside the condition keeps the found follower once the wait succeeds.
        GameRun.Until(() => (knife = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ActorFollow>(), f => f.type == ActorFollowType.Knife)) != null, "Rival's knife");
        Transform rival = GameObject.Find("Hero1002Simple(Clone)").transform;
        rival.position += new Vector3(1f, 0f, 0f);
        GameRun.Frames(30);
        // After Rival's actor moves 1 unit along x, 30 frames are enough for his knife to reach
        // the same position.
        Assert.Equal(rival.position, knife.transform.position);

        // The pet, once its system is open and shown, follows the actor.
        Boot.Server.World.SetLevel(Boot.Server.World.FindAccount("tester").FindPlayer(37), 20);
        GameRun.Until(() => GameObject.Find(GRID + "Pet") != null, "the pet button");
        Assert.Null(GameRun.Run("click " + GRID + "Pet"));
        ActorFollow pet = null;
        // Preview pets are excluded, so only the pet following the actor in the scene is found; it
        // starts at x 0 and must reach x 3 after the actor moves there.
        GameRun.Until(() => (pet = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ActorFollow>(), f => f.type == ActorFollowType.Pig && !f.IsPreview)) != null, "the actor's pet");
        Assert.Equal(0f, pet.transform.position.x);
        actor.position = new Vector3(3f, 0f, 0f);
        GameRun.Frames(30);
        Assert.Equal(3f, pet.transform.position.x);
    }
}
