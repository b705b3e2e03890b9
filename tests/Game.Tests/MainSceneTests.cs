using System;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// J34, J70, J81, J82, J83 and the way into every system: the main screen after login.
public class MainSceneTests : IDisposable
{
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    private const string HUD = "UI Root (Main)/HUDRoot";

    public void Dispose()
    {
        Boot.Stop();
    }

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
        Assert.Null(GameObject.Find(GRID + "Pet"));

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
        GameRun.Until(() => GameRun.Run("dump " + HUD).Contains("\"Lv.18 Rival\""), "the seeded player's plate");
        Assert.Contains("\"Lv.12 Tester\"", GameRun.Run("dump " + HUD));
        Assert.Contains("playerLabTitle  label: \"Novice\"", GameRun.Run("dump " + HUD));
        Assert.Equal(ControllMode.Gesture, LevelManager.Instance.PlayerController.ControllMode);

        using (TcpClient other = new TcpClient("127.0.0.1", Boot.Server.TcpPort))
        {
            ReqLoginMessage login = new ReqLoginMessage();
            login.ServerId = 37;
            login.Name = "newcomer";
            login.Password = "pw";
            login.GameVersion = "1.0.0";
            SessionTests.Send(other.GetStream(), login);
            ReqCreatePlayerMessage create = new ReqCreatePlayerMessage();
            create.Name = "Newcomer";
            SessionTests.Send(other.GetStream(), create);
            GameRun.Until(() => GameRun.Run("dump " + HUD).Contains("\"Lv.1 Newcomer\""), "the newcomer's plate");

            ReqChatMessage chat = new ReqChatMessage();
            chat.Content = "hello";
            SessionTests.Send(other.GetStream(), chat);
            GameRun.Until(() => GameRun.Run("dump " + Boot.MAIN_SCREEN + "/ChatPreview").Contains("\"Newcomer: hello\""), "the chat preview");
        }
    }

    [Fact]
    public void HeadPanelCheckOpensThePlayersDetails()
    {
        LogInToMainScene();
        GameRun.Until(() => GameObject.Find(HUD + "/PlayerHeadPanel(Clone)/checkBtn") != null, "the other player's plate");

        Assert.Null(GameRun.Run("click " + HUD + "/PlayerHeadPanel(Clone)/checkBtn"));
        const string PANEL = "UI Root/UI Root Main(Clone)/OtherPlayerInfo(Clone)";
        GameRun.Until(() => GameRun.IsOpened(PANEL), "the player's details");
        Assert.Contains("labName  label: \"Rival\"", GameRun.Run("dump " + PANEL));
    }

    [Fact]
    public void CharactersRedDotShowsWhileALockedCharactersPiecesAreAllCollected()
    {
        LogInToMainScene("rival");
        GameRun.Until(() => GameObject.Find(GRID + "Character/Infotip") != null, "the character button");
        GameObject dot = GameObject.Find(GRID + "Character/Infotip").transform.Find("tipRoot").gameObject;
        Assert.False(dot.activeSelf);

        GameServer.Session session = Boot.Server.World.FindAccount("rival").Session;
        ResItemInfoMessage res = new ResItemInfoMessage();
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
        Boot.Server.World.SetLevel(Boot.Server.World.FindAccount("tester").FindPlayer(37), 20);
        GameRun.Until(() => GameObject.Find(GRID + "Pet") != null, "the pet system");

        ItemIconInfo.ShowTipsPanel(ItemTipsType.DetailTips, 2001);
        const string PANEL = "UI Root/UI Root Main(Clone)/ItemTipsPanel(Clone)";
        GameRun.Until(() => GameRun.IsOpened(PANEL), "the item tips");
        Assert.Contains("labItemName  label: \"Swordsman\"", GameRun.Run("dump " + PANEL));
        GameRun.Frames(2);

        Assert.Null(GameRun.Run("click " + PANEL + "/linkTemplate(Clone)/btnLink"));
        GameRun.Until(() => GameRun.IsOpened("UI Root/UI Root Main(Clone)/PetPanel(Clone)"), "the pet panel");
    }

    [Fact]
    public void LoadingTipsComeFromThePlayersLevelBand()
    {
        GameRun.Boot();
        GameRun.Until(() => GameManager.Instance.TipsMgr != null, "the game systems");
        TipsMgr tips = GameManager.Instance.TipsMgr;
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
        Assert.StartsWith("01:0", GameObject.Find(LABEL).GetComponent<UILabel>().text);

        GameServer.Session session = Boot.Server.World.FindAccount("tester").Session;
        ResLimitTimeChallengeInfoMessage res = new ResLimitTimeChallengeInfoMessage();
        res.Challenges = new System.Collections.Generic.List<LimitTimeChallengeInfo>();
        res.Challenges.Add(new LimitTimeChallengeInfo { ChallengeId = 1, LeftTime = 3725 });
        res.Challenges.Add(new LimitTimeChallengeInfo { ChallengeId = 2, LeftTime = 2 });
        session.Send(res);
        GameRun.Until(() => GameObject.Find(LABEL).GetComponent<UILabel>().text == "00:01", "the nearer challenge");
        GameRun.Until(() => GameObject.Find(LABEL).GetComponent<UILabel>().text.StartsWith("01:0"), "the nearer challenge's end");

        res.Challenges.Clear();
        session.Send(res);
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
        Assert.Equal(actor.position + new Vector3(0f, 2f, 0f), plate.followTarget.transform.position);

        // Rival's knife follows his actor.
        ActorFollow knife = null;
        GameRun.Until(() => (knife = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ActorFollow>(), f => f.type == ActorFollowType.Knife)) != null, "Rival's knife");
        Transform rival = GameObject.Find("Hero1002Simple(Clone)").transform;
        rival.position += new Vector3(1f, 0f, 0f);
        GameRun.Frames(30);
        Assert.Equal(rival.position, knife.transform.position);

        // The pet, once its system is open and shown, follows the actor.
        Boot.Server.World.SetLevel(Boot.Server.World.FindAccount("tester").FindPlayer(37), 20);
        GameRun.Until(() => GameObject.Find(GRID + "Pet") != null, "the pet button");
        Assert.Null(GameRun.Run("click " + GRID + "Pet"));
        ActorFollow pet = null;
        GameRun.Until(() => (pet = System.Array.Find(UnityEngine.Object.FindObjectsOfType<ActorFollow>(), f => f.type == ActorFollowType.Pig && !f.IsPreview)) != null, "the actor's pet");
        Assert.Equal(0f, pet.transform.position.x);
        actor.position = new Vector3(3f, 0f, 0f);
        GameRun.Frames(30);
        Assert.Equal(3f, pet.transform.position.x);
    }
}
