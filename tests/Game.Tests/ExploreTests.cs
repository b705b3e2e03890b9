using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The explore area's jobs from the main screen: explore lobby and map, pets and item tips, training,
// reactor, escort and its carts, rob and the hot spring.
public class ExploreTests : IDisposable
{
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    private const string MAIN = "UI Root/UI Root Main(Clone)/";

    public void Dispose()
    {
        GameRun.Stop();
    }

    private static GameServer.Player Start(int level, int exploreLessTime = GameServer.Player.EXPLORE_SEASON_TIME)
    {
        GameRun.Boot();
        Boot.Server.World.FindAccount("tester").FindPlayer(37).ExploreLessTime = exploreLessTime;
        LogIn("tester");
        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        // The level rises once the in-game resource update is done, as these jobs don't test it.
        GameRun.Until(() => AppConst.allResourceUpdateSuccessed, "the in-game update");
        if (level != player.Level)
        {
            Boot.Server.World.SetLevel(player, level);
        }
        return player;
    }

    private static void LogIn(string account)
    {
        GameRun.LoginAs(account, "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null
            && UIManager.Instance.GetUIGroup(UIGroupType.Main) != null, "the main screen");
    }

    private static void Open(string system, string panel)
    {
        GameRun.Until(() => GameObject.Find(GRID + system) != null, "the " + system + " button");
        Assert.Null(GameRun.Run("click " + GRID + system));
        GameRun.Until(() => GameRun.IsOpened(MAIN + panel + "(Clone)"), "the " + panel);
    }

    [Fact]
    public void PetFeedsOnceThenAllUntilTheFoodRunsOut()
    {
        GameServer.Player player = Start(20);
        Open("Pet", "PetPanel");
        // A food's icon opens its tip (the food's table row has no drop links).
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/feedItemList0/imgIcon"));
        GameRun.Until(() => UIManager.Instance.CurOpenedPanelList.Exists(p => p.PanelType == PanelType.ItemTipPanel), "the food's tip");
        Assert.Equal("12", GameObject.Find(MAIN + "ItemTipsPanel(Clone)/labItemNum").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/buttonBox/freeFeedButtonOnce"));
        GameRun.Until(() => player.Items[5201] == 11 && player.Pet.PetExp == 10, "one free feed");
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/buttonBox/freeFeedButtonAll"));
        // The daily free cap (100 satiety) stops at nine more foods of ten satiety.
        GameRun.Until(() => player.Items[5201] == 2 && player.Pet.FreeDailySatiety == 100, "all free feeds");
        Assert.Equal(2, player.Pet.PetLevel);
        // Ten paid feeds with three paid foods is refused on the client.
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/buttonBox/payFeedButtonAll"));
        GameRun.Frames(20);
        Assert.Equal(3, player.Items[5202]);

        // The skill list as a skill slot opens it (the slots' clicks wait on the main scene's
        // CharacterPreviewManager); the first skill (open from pet level 1) is worn.
        const string LIST = MAIN + "PetPanel(Clone)/_skillListPanel/";
        GameObject.Find(MAIN + "PetPanel(Clone)").GetComponent<PetPanel>()._skillListPanel.Open(false, 1);
        GameRun.Until(() => GameRun.IsOpened(LIST.TrimEnd('/')), "the skill list");
        Assert.Equal("Wear", GameObject.Find(LIST + "rankContent/row/clickButton/buttonLabel").GetComponent<UILabel>().text);
        // The skill rises at a pet level not yet reached.
        Assert.Equal("Next at pet level 3", GameObject.Find(LIST + "rankContent/row/petUpLabel").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + LIST + "rankContent/row/clickButton"));
        GameRun.Until(() => player.PetEquippedSkills.Contains(1)
            && GameObject.Find(LIST + "rankContent/row/clickButton/buttonLabel").GetComponent<UILabel>().text == "Take off", "the skill worn");
        Assert.Equal(1, GameManager.Instance.PetMgr.SkiiBoxInfoList[0].SkillId);
        Assert.Equal("The fighter the pet follows deals 10% more damage.", GameObject.Find(MAIN + "PetPanel(Clone)/skillboxList0/skillDesLabel").GetComponent<UILabel>().text);

        // In a fight the pet follows the first fighter and its worn skill works for it: the
        // skill's buff (more damage) is on.
        GameRun.Until(() => PassiveSkillManager.Instance.AsyncTaskId == 0 && BuffManager.Instance.AsyncTaskId == 0, "the skill templates");
        MissionMgr mission = GameManager.Instance.Mission;
        mission.PrepareLevel(101, LevelDifficulty.Normal);
        Assert.Equal(StartLevelResult.Success, mission.StartLevel());
        GameRun.Until(() => GameManager.Instance.Battle.IsBattleRunning, "the fight");
        PetInitializer pet = UnityEngine.Object.FindObjectOfType<PetInitializer>();
        Assert.Equal(1, pet.PassiveSkillList[0].Id);
        Assert.True(pet.PassiveSkillList[0].IsEnabled);
        GameRun.Until(() => LevelManager.Instance.MainPlayer.Attack.FindBuff(9) != null, "the pet skill's buff");
    }

    /// <summary>Picks the characters in the character picker that the panel opened.</summary>
    private static void Pick(params int[] charIds)
    {
        const string PICKER = MAIN + "CharacterSelectPanel(Clone)/";
        GameRun.Until(() => GameRun.IsOpened(PICKER.TrimEnd('/')), "the character picker");
        foreach (int charId in charIds)
        {
            Assert.Null(GameRun.Run("click " + PICKER + "characterGrid/" + charId));
        }
        Assert.Null(GameRun.Run("click " + PICKER + "btnClose"));
    }

    /// <summary>The lobby with its countdown running and the tester's three characters picked.</summary>
    private static ExploreMgr OpenExplore()
    {
        ExploreMgr mgr = GameManager.Instance.ExploreMgr;
        GameRun.Until(() => mgr.LessTime > 0, "the explore countdown");
        Open("Explore", "ExplorePanel");
        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/changeCharaBtn"));
        Pick(1001, 1002, 1003);
        Assert.Equal(new List<int> { 1001, 1002, 1003 }, mgr.SelectCharList);
        return mgr;
    }

    private static void AnswerYes()
    {
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the question");
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
    }

    [Fact]
    public void ExploreLobbyBuysAChallengeAndStartsWithTheTeam()
    {
        GameServer.Player player = Start(12);
        ExploreMgr mgr = OpenExplore();
        // Once closed, the picker opens again on the picked team.
        GameRun.Until(() => GameObject.Find(MAIN + "CharacterSelectPanel(Clone)") == null, "the picker closed");
        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/changeCharaBtn"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "CharacterSelectPanel(Clone)"), "the picker again");
        Assert.Equal("Archer *", GameObject.Find(MAIN + "CharacterSelectPanel(Clone)/characterGrid/1002/label").GetComponent<UILabel>().text);
        Pick();
        Assert.Equal(ExploreMgr.ExploreExchangeResult.Success, mgr.ReqBuyChallengeTimes());
        GameRun.Until(() => mgr.ChallengeTimes == 3 && player.Soul == 250, "the bought challenge");
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the bought notice");
        Assert.Equal(string.Format(LanUtil.GetLanStr(101674), 1),
            GameObject.Find("UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/labItemNotice").GetComponent<UILabel>().text);
        GameRun.Until(() => !UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the bought notice to go");

        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/gameStartBtn"));
        AnswerYes();
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)") && mgr.CurLevelId == 1, "the map");
        Assert.Equal(2, player.ExploreChallengeTimes);
        Assert.Equal(new List<int> { 1001, 1002, 1003 }, player.ExploreTeam);
    }

    [Fact]
    public void ExploreMapFightLeadsBackToTheMapThenTheEventThenTheBossThenGivesUp()
    {
        GameServer.Player player = Start(12);
        ExploreMgr mgr = OpenExplore();
        const string MAP = MAIN + "ExploreMapPanel(Clone)/";
        const string PREPARE = MAIN + "ExplorePreparePanel(Clone)/";
        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/gameStartBtn"));
        AnswerYes();
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)") && mgr.CurLevelId == 1, "the map");

        // The map's challenge opens the prepare panel, whose start starts the level.
        Action start = () =>
        {
            Assert.Null(GameRun.Run("click " + MAP + "challengeBtn"));
            GameRun.Until(() => GameRun.IsOpened(MAIN + "ExplorePreparePanel(Clone)"), "the prepare panel");
            Assert.Null(GameRun.Run("click " + PREPARE + "startBtn"));
        };
        Action continueMap = () =>
        {
            Assert.Null(GameRun.Run("click " + GRID + "Explore"));
            GameRun.Until(() => GameRun.IsOpened(MAIN + "ExplorePanel(Clone)"), "the lobby");
            Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/continueBtn"));
            GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)"), "the map from the lobby");
        };
        // Level 1 is a fight: the prepare panel asks for it and the server lets it start. The team,
        // all of the tester's three characters, has ten times its health, so that none falls and the
        // map goes on.
        foreach (int id in player.ExploreTeam)
        {
            GameManager.Instance.MainPlayer.GetCharacterById(id).FinalAttributes.hp *= 10;
        }
        start();
        GameRun.Until(() => GameManager.Instance.Battle.IsBattleRunning, "the explore fight");
        // An explore fight neither pauses nor quits; its pause button only says so.
        Assert.Null(GameRun.Run("click UI Root (Battle)/FightPauseController/btnPause"));
        AnswerYes();
        Assert.False(LevelManager.Instance.IsScenePaused);
        // The bosses fight with their characters' skills. The explore level's scene skill gives the
        // enemies a random kill and the fight 30 s more, with a notice.
        Assert.All(LevelManager.Instance.GetActorList(Camp.Enemy), boss => Assert.NotEmpty(boss.Attack.SkillList));
        GameRun.Until(() => SceneBuffUtil.Instance.FindBuff(70004, Camp.Player) != null, "the scene buffs");
        Assert.NotNull(SceneBuffUtil.Instance.FindBuff(70002, Camp.Player));
        Assert.Equal(120, BattleStatisticsManager.Instance.TimeLimit);
        // The fight against the level's three bosses: its hp syncs tell the server the bosses are
        // down, and the explore result screen leads back to the map.
        const string WIN = "UI Root (Battle)/ExploreWinController/";
        GameRun.Until(() => GameRun.IsOpened(WIN + "buttonAreaPanel"), "the explore result", 6000);
        Assert.True(mgr.IsBattleSuccess);
        // The winners are the team that fought.
        Assert.Contains("avatarLabel  label: \"Swordsman\nArcher\nMonk\"", GameRun.Run("dump " + WIN + "winPanel"));
        Assert.Equal(new List<int> { 1 }, player.ExploredLevels);
        GameRun.Until(() => mgr.CurLevelId == 2, "the next level");
        // The map carries each character's hp from the fight's last sync, under its full hp.
        Assert.Contains(mgr.FightList, chara => chara.LeftHp < chara.MaxHp);
        Assert.Null(GameRun.Run("click " + WIN + "buttonAreaPanel/btnConfirm"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)") && mgr.CurLevelId == 2, "the map again");
        // The map draws the step from level 1 and its marker moves on to level 2.
        ExploreMapPanel map = GameObject.Find(MAIN + "ExploreMapPanel(Clone)").GetComponent<ExploreMapPanel>();
        GameRun.Until(() => map.curSelectLevel.transform.parent == map.mapList[1].transform, "the map moved on");
        Assert.Equal(1f, map.mapLineList[0].line.fillAmount);

        // Level 2 is an event, reached from the lobby's Continue: its result shows in the tip, whose
        // Next goes back to the map. The stand-in carries the team at half health.
        foreach (int id in player.ExploreTeam)
        {
            player.ExploreLeftHp[id] = player.ExploreMaxHp[id] / 2;
        }
        continueMap();
        start();
        GameRun.Until(() => GameObject.Find(PREPARE + "eventTip") != null && player.ExploreLevelId == 3, "the event tip");
        Assert.Null(GameRun.Run("click " + PREPARE + "eventTip/nextBtn"));
        GameRun.Until(() => !GameRun.IsOpened(MAIN + "ExplorePreparePanel(Clone)") && GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)"), "the tip's next");
        // Back in the lobby, its heads colour the team's hp by the explore setting's bounds: half is
        // yellow.
        Assert.Null(GameRun.Run("click " + GRID + "Explore"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExplorePanel(Clone)"), "the lobby");
        List<ExploreCharacterHead> heads = GameObject.Find(MAIN + "ExplorePanel(Clone)").GetComponent<ExplorePanel>().selectCharacterList;
        GameRun.Until(() => heads.TrueForAll(head => head.hpBar.value == 0.5f), "the lobby at half health");
        Assert.All(heads, head => Assert.Equal(new Color(1f, 1f, 0f), head.hpColor.color));
        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/continueBtn"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)"), "the map from the lobby");
        // Level 3 is the boss level: each fighter starts at the share of health the map carries, its
        // bosses fight, and the win reaches the explore result screen.
        start();
        GameRun.Until(() => GameManager.Instance.Battle.IsBattleRunning, "the boss fight");
        Assert.All(LevelManager.Instance.GetActorList(Camp.Player), actor => Assert.InRange(actor.Health / actor.MaxHealth, 0.49f, 0.51f));
        GameRun.Until(() => GameRun.IsOpened(WIN + "buttonAreaPanel") && player.ExploredLevels.Contains(3), "the boss level's result", 6000);
        Assert.Null(GameRun.Run("click " + WIN + "buttonAreaPanel/btnConfirm"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)"), "the map after the boss");
        continueMap();

        Assert.Null(GameRun.Run("click " + MAP + "giveUpBtn"));
        AnswerYes();
        GameRun.Until(() => player.ExploreLevelId == 0 && mgr.CurLevelId == 0 && GameRun.IsOpened(MAIN + "ExplorePanel(Clone)")
            && !UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the map given up");

        // On the map's preview, the season runs out (the stand-in's time comes with a bought
        // challenge): the map closes.
        Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/previewBtn"));
        GameRun.Until(() => GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)"), "the map's preview");
        player.ExploreLessTime = 2;
        Assert.Equal(ExploreMgr.ExploreExchangeResult.Success, mgr.ReqBuyChallengeTimes());
        GameRun.Until(() => !GameRun.IsOpened(MAIN + "ExploreMapPanel(Clone)") && mgr.LessTime == 0, "the season's end");
    }

    /// <summary>A run left at the event level: the prepare panel closes back to the map, skips the
    /// level (the map goes on to the boss), can't skip the boss and closes when the map is given up.</summary>
    [Fact]
    public void ExplorePrepareClosesSkipsAndGoesWithTheMapGivenUp()
    {
        GameRun.Boot();
        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        player.ExploreTeam = new List<int> { 1001, 1002, 1003 };
        player.ExploredLevels.Add(1);
        player.ExploreLevelId = 2;
        player.ExploreSkipTimes = 1;
        LogIn("tester");
        const string MAP = MAIN + "ExploreMapPanel(Clone)";
        const string PREPARE = MAIN + "ExplorePreparePanel(Clone)";
        Action continueMap = () =>
        {
            Open("Explore", "ExplorePanel");
            Assert.Null(GameRun.Run("click " + MAIN + "ExplorePanel(Clone)/continueBtn"));
            GameRun.Until(() => GameRun.IsOpened(MAP), "the map");
        };
        Action challenge = () =>
        {
            Assert.Null(GameRun.Run("click " + MAP + "/challengeBtn"));
            GameRun.Until(() => GameRun.IsOpened(PREPARE), "the prepare panel");
        };
        GameRun.Until(() => GameManager.Instance.ExploreMgr.LessTime > 0, "the explore countdown");
        continueMap();
        challenge();
        Assert.Null(GameRun.Run("click " + PREPARE + "/closeBtn"));
        GameRun.Until(() => !GameRun.IsOpened(PREPARE) && GameRun.IsOpened(MAP), "the map back");

        challenge();
        Assert.Null(GameRun.Run("click " + PREPARE + "/skipBtn"));
        GameRun.Until(() => !GameRun.IsOpened(PREPARE) && GameRun.IsOpened(MAP) && GameManager.Instance.ExploreMgr.CurLevelId == 3, "the level skipped");
        Assert.Equal(0, player.ExploreSkipTimes);
        Assert.NotNull(GameObject.Find(MAP + "/mapList2/curSelectLevel"));

        // The boss can't be skipped; with the prepare panel open, the map is given up from the lobby.
        challenge();
        Assert.Null(GameRun.Run("click " + PREPARE + "/skipBtn"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the boss not skipped");
        continueMap();
        Assert.Null(GameRun.Run("click " + MAP + "/giveUpBtn"));
        AnswerYes();
        GameRun.Until(() => player.ExploreLevelId == 0 && !GameRun.IsOpened(PREPARE), "the prepare panel gone with the map");
    }

    [Fact]
    public void ExploreLobbyClosesAndTheSystemLocksWhenTheSeasonRunsOut()
    {
        Start(12, 30);
        ExploreMgr mgr = OpenExplore();
        GameRun.Until(() => mgr.LessTime == 0, "the season's end");
        GameRun.Until(() => !UIManager.Instance.IsPanelOpend(PanelType.ExplorePanel), "the lobby closed");
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the season's notice");
        Assert.Null(GameObject.Find(GRID + "Explore"));
    }

    [Fact]
    public void DiscoveryTeamOfThreeShowsItsPowerAndTreasureChanceAndGoes()
    {
        GameServer.Player player = Start(20);
        Open("Discovery", "DiscoveryPanel");
        const string TEAM = MAIN + "DiscoveryPanel(Clone)/selectCharacter/";
        Pick(1001, 1002, 1003);
        List<int> team = GameManager.Instance.DiscoveryMgr.CurDiscoveryInfo.GetDiscoveryCharacters();
        Assert.Equal(new List<int> { 1001, 1002, 1003 }, team);
        Assert.Equal(1002, GameObject.Find(TEAM + "headList1").GetComponent<DiscoverySelectCharacterHead>().CharacterId);
        float power = 0f;
        team.ForEach(id => power += GameManager.Instance.MainPlayer.GetCharacterById(id).FightAbility);
        Assert.Equal("Power: " + Mathf.CeilToInt(power), GameObject.Find(TEAM + "abilityValue").GetComponent<UILabel>().text);
        // The chance grows from 0 at 10 power to 50% at 100 (the discovery's table).
        Assert.InRange(power, 10f, 100f);
        float chance = (power - 10f) / 90f * 0.5f;
        Assert.Equal(string.Format("Treasure chance: {0:P0}", chance), GameObject.Find(TEAM + "probabilityValue").GetComponent<UILabel>().text);

        Assert.Null(GameRun.Run("click " + TEAM + "btnDiscovery"));
        GameRun.Until(() => GameManager.Instance.DiscoveryMgr.CurDiscoveryStatus == DiscoveryStatus.Discovering, "the team out");
        Assert.Equal(new List<int> { 1001, 1002, 1003 }, player.DiscoveryUsedToday);
    }

    [Fact]
    public void EscortRefreshesStarsPicksCargoAndResonancesAndGoes()
    {
        GameServer.Player player = Start(28);
        Open("Escort", "EscortPanel");
        const string SHOW = MAIN + "EscortPanel(Clone)/showTweenPanel/";
        EscortMgr mgr = GameManager.Instance.EscortMgr;
        Assert.Null(GameRun.Run("click " + MAIN + "EscortPanel(Clone)/btnEscort"));
        GameRun.Until(() => GameRun.IsOpened(SHOW.TrimEnd('/')), "the star and cargo panel");
        Assert.Equal("1-star " + LanUtil.GetLanStr(100101), GameObject.Find(SHOW + "cargoName").GetComponent<UILabel>().text);

        // All stars for soul, then the second cargo, a team and soul resonances, and go.
        Assert.Null(GameRun.Run("click " + SHOW + "allStartBtn"));
        AnswerYes();
        GameRun.Until(() => mgr.EscortMainDetailInfo.StarNum == 3 && player.Soul == 200, "the stars");
        Assert.Equal("Reward: 150 " + LanUtil.GetLanStr(100101), GameObject.Find(SHOW + "cargoNum").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + SHOW + "escortCargoItemList1/btnSelect"));
        Assert.Equal("Reward: 75 " + LanUtil.GetLanStr(100201), GameObject.Find(SHOW + "cargoNum").GetComponent<UILabel>().text);
        Pick(1001);

        const string PICK = MAIN + "SoulResonanceSelectPanel(Clone)/";
        Assert.Null(GameRun.Run("click " + SHOW + "soulResonance"));
        GameRun.Until(() => GameRun.IsOpened(PICK.TrimEnd('/')), "the soul-resonance pick");
        foreach (string item in new[] { "itemList0", "itemList1", "itemList2", "itemList1", "itemList1" })
        {
            Assert.Null(GameRun.Run("click " + PICK + item));
        }
        Assert.Equal("1,3,2", GameObject.Find(PICK + "labSelected").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + PICK + "btnConfirm"));
        Assert.Equal(new List<int> { 1, 3, 2 }, mgr.SoulResonanceIds);
        Assert.Equal("3", GameObject.Find(SHOW + "selfSoulResonanceIcoList1/labName").GetComponent<UILabel>().text);

        Assert.Null(GameRun.Run("click " + SHOW + "goEscort"));
        GameRun.Until(() => mgr.GetPlayerIndex(player.PlayerId) != -1, "the own cart");
        Assert.Equal((int)SystemType.Shop, player.EscortCart.System);
        Assert.Equal(new List<int> { 1001 }, player.EscortTeam);
        Assert.Equal(2, mgr.CargoDetailInfo.Count);
    }

    /// <summary>The carts on the main level's road while the escort panel is open; a click on
    /// the rival's cart robs it through a fight, its result screen and the way back; the hot spring.</summary>
    [Fact]
    public void EscortCartsRunOnTheRoadAndARobIsFoughtForItsReward()
    {
        // The carts come with the login; the game's clock runs a step a frame.
        float beforeLogin = Time.realtimeSinceStartup;
        GameServer.Player player = Start(28);
        Open("Escort", "EscortPanel");
        const string CART = "Escor1002(Clone)";
        GameRun.Until(() => GameObject.Find(CART) != null, "the rival's cart");
        // 120 s of its 600 s trip gone at the login: a fifth of the 20 units from its lane's start,
        // and on by the time run since.
        Assert.InRange(GameObject.Find(CART).transform.position.x, -6f, -6f + 20f * (Time.realtimeSinceStartup - beforeLogin) / 600f);
        int pieces = GameManager.Instance.ItemMgr.GetItemCount(2001);

        Assert.Null(GameRun.Run("click " + MAIN + "EscortPanel(Clone)/btnEscort"));
        Assert.Null(GameRun.Run("click " + MAIN + "EscortPanel(Clone)/showTweenPanel/escortCargoItemList1/btnSelect"));
        Pick(1001, 1002, 1003);
        GameRun.Until(() => GameObject.Find(CART) != null, "the cart again");
        Assert.Null(GameRun.Run("click " + CART));
        // The fight is against the cart's team (the rival's two characters).
        GameRun.Until(() => GameManager.Instance.Battle.IsBattleRunning && LevelManager.Instance.GetActorList(Camp.Enemy).Count == 2, "the rob's fight");
        const string RESULT = "UI Root (Battle)/EscortWinController/";
        GameRun.Until(() => GameRun.IsOpened(RESULT + "buttonAreaPanel"), "the rob's result", 6000);
        Assert.True(GameManager.Instance.EscortMgr.IsBattleSuccess);
        Assert.Contains("rewardLabel  label: \"" + LanUtil.GetLanStr(100101) + " x20\"", GameRun.Run("dump " + RESULT + "rewardItemPanel"));
        GameRun.Until(() => player.EscortRobbed.Contains(300001) && GameManager.Instance.ItemMgr.GetItemCount(2001) == pieces + 20, "the reward");

        Assert.Null(GameRun.Run("click " + RESULT + "buttonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !GameManager.Instance.Battle.IsInBattle, "the main level");
        // The main level's hot spring shows the two characters met there while the tester bathes.
        GameRun.Until(() => GameObject.Find("SpaScene/springRole1") != null && GameObject.Find("SpaScene/springRole2") == null, "the hot spring");
        Assert.StartsWith("face_", GameObject.Find("SpaScene/springRoleFace0/portrait").GetComponent<UISprite>().spriteName);

        // A cart robbed once is not robbed again, and the player is told why.
        Assert.Equal(EscortMgr.RobCargo.Success, GameManager.Instance.EscortMgr.ReqCragoDetail(300001));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the refusal");
        Assert.Equal(LanUtil.GetLanStr(101522), GameObject.Find("UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/labItemNotice").GetComponent<UILabel>().text);
        Assert.False(GameManager.Instance.Battle.IsInBattle);
        Assert.Equal(1, player.Escort.RobTimes);
    }

    [Fact]
    public void GirlIsMetDatedNotFastDatedWithoutTheCardAndDressed()
    {
        GameServer.Player player = Start(12);
        Open("Girls", "GirlPanel");
        const string PANEL = MAIN + "GirlPanel(Clone)/";
        Func<string> dates = () => GameObject.Find(PANEL + "labState").GetComponent<UILabel>().text;
        Assert.Null(GameRun.Run("click " + PANEL + "btnMeet"));
        GameRun.Until(() => dates() == "3", "the girl met");
        Assert.Null(GameRun.Run("click " + PANEL + "btnDate"));
        GameRun.Until(() => dates() == "2", "the date");
        Assert.Equal(1, player.Items[5501]);
        Assert.Equal(4900, player.Gold);

        Assert.Null(GameRun.Run("click " + PANEL + "btnFastDate"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "no card");
        Assert.Equal(2, player.Girls[1].DatingTimes);

        // The second dress is got from its item, then worn.
        Assert.Null(GameRun.Run("click " + PANEL + "btnDress"));
        GameRun.Until(() => player.Girls[1].DressIds.Contains(1102) && GameManager.Instance.GirlMgr.FindGirlInfoById(1).Info.DressIds.Count == 2, "the new dress");
        Assert.Null(GameRun.Run("click " + PANEL + "btnDress"));
        GameRun.Until(() => player.Girls[1].NowDress == 1102 && GameObject.Find(PANEL + "labDress").GetComponent<UILabel>().text == "1102", "the dress worn");
    }

    [Fact]
    public void EquipmentShowsItsStatsWithNextLevelGainsAndItsBreachSkills()
    {
        Start(12);
        Open("Equip", "EquipmentPanel");
        const string PANEL = MAIN + "EquipmentPanel(Clone)/";
        Func<string, string> label = path => GameObject.Find(PANEL + path).GetComponent<UILabel>().text;
        // Equipment 11 at level 2 and 3: growth ratio about 1 + 0.1 * level of its stage's 100 hp
        // and 10 attack.
        float now = Equipment.GetGrowthRatio(2, 1, 1), next = Equipment.GetGrowthRatio(3, 1, 1);
        Assert.InRange(now, 1.19f, 1.21f);
        Assert.Equal(string.Format("HP {0} +10", Mathf.CeilToInt(100 * now)), label("attributeList0/labAttr"));
        Assert.Equal(string.Format("Attack {0} +{1}", Mathf.CeilToInt(10 * now), Mathf.CeilToInt(10 * next - 10 * now)), label("attributeList1/labAttr"));
        Assert.Null(GameObject.Find(PANEL + "attributeList2"));
        Assert.Null(GameObject.Find(PANEL + "skillList0/labUnlockLevel"));
        Assert.Equal("Unlocks at breach 3", label("skillList1/labUnlockLevel"));
        Assert.Equal("Skill: Sundering Strike", label("skillList1/labUnlockLevel/labSkillName"));
    }

    [Fact]
    public void EquipmentShowsNoneForACharacterWithoutAny()
    {
        GameRun.Boot();
        LogIn("rival");
        Open("Equip", "EquipmentPanel");
        GameRun.Frames(5);
        Assert.Null(GameObject.Find(MAIN + "EquipmentPanel(Clone)/attributeList0"));
        Assert.Null(GameObject.Find(MAIN + "EquipmentPanel(Clone)/skillList0"));
    }

    [Fact]
    public void TrainingUpgradesTheCurrentCharacterUntilTheMaterialRunsOut()
    {
        GameServer.Player player = Start(12);
        Open("BengYuZhiLi", "BengYuZhiLiPanel");
        Assert.Null(GameRun.Run("click " + MAIN + "BengYuZhiLiPanel(Clone)/btnUpgrade"));
        GameRun.Until(() => GameManager.Instance.MainPlayer.GetCharacterById(1001).BengYuId == 1, "the first step");
        Assert.Equal(1, player.HogyokuPower[1001]);
        Assert.Equal("1", GameObject.Find(MAIN + "BengYuZhiLiPanel(Clone)/labStep").GetComponent<UILabel>().text);
        // The next step takes two items; the bag has none left.
        Assert.Equal(UpGradeResult.NotMaterial, GameManager.Instance.BengYuZhiLiMgr.OnLevelUpCommand(1001));
    }

    [Fact]
    public void ReactorComposesWithEnoughMaterialOnly()
    {
        GameServer.Player player = Start(12);
        Open("Reactor", "ReactorPanel");
        const string PANEL = MAIN + "ReactorPanel(Clone)/";
        Assert.Equal("1", GameObject.Find(PANEL + "labMaxCount").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + PANEL + "btnCompose"));
        GameRun.Until(() => GameObject.Find(PANEL + "labReward").GetComponent<UILabel>().text == "Charged particle x1", "the composed item");
        Assert.Equal(1, player.Items[5402]);
        Assert.Equal(1, player.Items[5401]);
        Assert.Equal("0", GameObject.Find(PANEL + "labMaxCount").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + PANEL + "btnCompose"));
        GameRun.Frames(20);
        Assert.Equal(1, player.Items[5402]);
    }
}
