using System;
using UnityEngine;
using Xunit;

// The explore area's jobs from the main screen: pets (J74), training (J76), reactor (J46).
public class ExploreTests : IDisposable
{
    private const string GRID = Boot.MAIN_SCREEN + "/SystemGrid/";
    private const string MAIN = "UI Root/UI Root Main(Clone)/";

    public void Dispose()
    {
        Boot.Stop();
    }

    private static GameServer.Player Start(int level)
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => GameObject.Find(Boot.MAIN_SCREEN) != null
            && UIManager.Instance.GetUIGroup(UIGroupType.Main) != null, "the main screen");
        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        if (level != player.Level)
        {
            Boot.Server.World.SetLevel(player, level);
        }
        return player;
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
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/freeFeedButtonOnce"));
        GameRun.Until(() => player.Bag[5201] == 11 && player.Pet.PetExp == 10, "one free feed");
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/freeFeedButtonAll"));
        // The daily free cap (100 satiety) stops at nine more foods of ten satiety.
        GameRun.Until(() => player.Bag[5201] == 2 && player.Pet.FreeDailySatiety == 100, "all free feeds");
        Assert.Equal(2, player.Pet.PetLevel);
        // Ten paid feeds with three paid foods is refused on the client.
        Assert.Null(GameRun.Run("click " + MAIN + "PetPanel(Clone)/payFeedButtonAll"));
        GameRun.Frames(20);
        Assert.Equal(3, player.Bag[5202]);

        PetMgr petMgr = GameManager.Instance.PetMgr;
        Assert.Equal(UseSkillReult.Success, petMgr.UseSkill(1, 1, 1));
        GameRun.Until(() => player.PetEquippedSkills.Contains(1) && petMgr.SkiiBoxInfoList[0].SkillId == 1, "the skill worn");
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
        GameRun.Until(() => GameObject.Find(PANEL + "labReward").GetComponent<UILabel>().text == "5402 x1", "the composed item");
        Assert.Equal(1, player.Bag[5402]);
        Assert.Equal(1, player.Bag[5401]);
        Assert.Equal("0", GameObject.Find(PANEL + "labMaxCount").GetComponent<UILabel>().text);
        Assert.Null(GameRun.Run("click " + PANEL + "btnCompose"));
        GameRun.Frames(20);
        Assert.Equal(1, player.Bag[5402]);
    }
}
