using UnityEngine;
using Xunit;

// J35 live statistics, J36 damage panel, J40 skill cast and cooldown, J42 HP bars, J44 results:
// a new player's first level fought to its end.
public class BattleTests : System.IDisposable
{
    private const string BATTLE_UI = "UI Root (Battle)/";

    public void Dispose()
    {
        Boot.Stop();
    }

    private static BattleMgr Battle
    {
        get { return Singleton<GameManager>.Instance.Battle; }
    }

    /// <summary>A new account, created and started: its first level's fight begins.</summary>
    private static void StartFirstLevel(string account)
    {
        GameRun.Boot();
        GameRun.LoginAs(account, "pw");
        GameRun.Until(() => GameRun.IsOpened("UI Root (Login)/CreateCharacterPanel"), "the create-character panel");
        GameRun.Frames(2);
        Assert.Null(GameRun.Run("input \"UI Root (Login)/CreateCharacterPanel/nameInput\" " + account));
        Assert.Null(GameRun.Run("click UI Root (Login)/CreateCharacterPanel/createCharacterButton"));
        GameRun.Until(() => Battle.IsBattleRunning, "the first level's fight");
    }

    /// <summary>The seeded player, in the main level.</summary>
    private static void LogInToMain()
    {
        GameRun.Boot();
        GameRun.LoginAs("tester", "123456");
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && LevelManager.Instance.IsBattleStart == false && Battle.CurBattleSystemType == BattleSystemType.None && GameRun.Login.State == LoginState.GameStart, "the main level");
    }

    [Fact]
    public void DestinyWinShowsTheWinnersThenTheRewardsThenTheButtons()
    {
        LogInToMain();
        Assert.True(Singleton<GameManager>.Instance.DestinyMgr.StartFight(1));
        GameRun.Until(() => GameRun.IsOpened(BATTLE_UI + "DestinyWinController/buttonAreaPanel"), "the destiny result", 6000);
        Assert.True(Singleton<GameManager>.Instance.DestinyMgr.IsBattleSuccess);
        string result = GameRun.Run("dump " + BATTLE_UI + "DestinyWinController");
        Assert.Contains("avatarLabel  label: \"Swordsman\"", result);
        Assert.Contains("rewardLabel  label: \"" + LanUtil.GetLanStr(100101) + " x5\"", result);
        Assert.DoesNotContain("btnRetry", result);
        Assert.False(GameRun.IsOpened(BATTLE_UI + "DamageStatisticsPanel"));

        Assert.Null(GameRun.Run("click " + BATTLE_UI + "DestinyWinController/buttonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle, "the main level");
    }

    [Fact]
    public void FirstLevelIsFoughtToItsEndAndLeadsBackToMain()
    {
        StartFirstLevel("rookie");
        Assert.Equal("Level101", LevelManager.Instance.CurLevel);
        Assert.Single(LevelManager.Instance.GetActorList(Camp.Player));
        ActorBasicState enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        Assert.Equal(1002, enemy.Id);

        // Both fighters cast their skills, one cast per cooldown, and their bars follow.
        GameRun.Until(() => enemy.Health < enemy.MaxHealth, "a hit");
        SkillInstance skill = LevelManager.Instance.GetActorList(Camp.Player)[0].Attack.SkillList[0];
        Assert.Equal(SkillState.Cooling, skill.SkillState);
        Assert.Matches("hpBar  value: 0\\.\\d+", GameRun.Run("dump " + BATTLE_UI + "HUDRoot"));
        Assert.True(BattleStatisticsManager.Instance.MaxComboHitCount > 0);

        GameRun.Until(() => !Battle.IsBattleRunning, "the end of the fight");
        Assert.False(enemy.IsAlive);
        Assert.True(Battle.IsBattleSuccess);
        Assert.Equal(1, BattleStatisticsManager.Instance.KillCount);
        string panel = GameRun.Run("dump " + BATTLE_UI + "DamageStatisticsPanel");
        Assert.True(GameObject.Find(BATTLE_UI + "DamageStatisticsPanel/playerWin").activeSelf);
        // The winner came out badly hurt, the loser down; each dealt all its side's damage.
        Assert.Matches("playerList0\n    labelName  label: \"Swordsman\"\n    labelDamage  label: \"\\d+ \\(100%\\)\"", panel);
        Assert.Contains("labelInjury  label: \"" + LanUtil.GetLanStr(3820) + "\"", panel);
        Assert.Contains("labelInjury  label: \"" + LanUtil.GetLanStr(3829) + "\"", panel);

        Assert.Null(GameRun.Run("click " + BATTLE_UI + "ButtonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle, "the main level");
    }
}
