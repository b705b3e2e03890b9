using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Live statistics, damage panel, skill cast and cooldown, HP bars, results:
// a new player's first level fought to its end.
public class BattleTests : System.IDisposable
{
    private const string BATTLE_UI = "UI Root (Battle)/";
    private const string QUIT = "UI Root/UI Root Battle(Clone)/FightQuitPanel(Clone)";
    private const string MENU = "UI Root/UI Root Main(Clone)/EventMenuPanel(Clone)";

    public void Dispose()
    {
        GameRun.Stop();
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
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && LevelManager.Instance.IsBattleStart == false && Battle.CurBattleSystemType == BattleSystemType.None && GameRun.Login.State == LoginState.GameStart
            && UIManager.Instance.IsUIGroupLoaded, "the main level");
        // The panels start (and hook their opening) on the frame after they are made.
        GameRun.Frames(2);
        // The skill templates load in the background after the game starts, as a player reaches a fight later.
        GameRun.Until(() => SceneSkillManager.Instance.AsyncTaskId == 0 && SceneBuffManager.Instance.AsyncTaskId == 0
            && PassiveSkillManager.Instance.AsyncTaskId == 0 && BuffManager.Instance.AsyncTaskId == 0, "the skill templates");
    }

    // HP bars following the actors, and the trial HP bar.
    [Fact]
    public void HpBarsFollowTheActorsAndTheTrialBarTheTrialHp()
    {
        StartFirstLevel("barred");
        ActorBasicState player = LevelManager.Instance.GetActorList(Camp.Player)[0];
        GameRun.Frames(2);
        HpBar bar = System.Array.Find(Object.FindObjectsOfType<HpBar>(), b => b.Actor == player);
        Assert.Equal(player.CachedTransform.position, bar.transform.position);
        GameRun.Until(() => player.Health < player.MaxHealth, "a hit on the player");
        Assert.Equal(player.Health / player.MaxHealth, bar.hpBar.value, 3);

        // The trial level binds its fighter; the trial's HP comes from its manager, out of 15.
        IchigoTrialHpBarPanel trial = GameObject.Find("UI Root (Battle)").transform.Find("IchigoTrialHpBarPanel").GetComponent<IchigoTrialHpBarPanel>();
        Assert.False(trial.IsOpen);
        trial.SetActor(player, 5);
        trial.IsOpen = true;
        Assert.Contains("nameLabel  label: \"Swordsman\"", GameRun.Run("dump " + BATTLE_UI + "IchigoTrialHpBarPanel"));
        Singleton<GameManager>.Instance.TrialMgr.PlayerHp = 6;
        Assert.Equal(0.4f, trial.hpBarController.hpBar.value, 3);
    }

    // The level's scene skills and buffs: the first level gives the player's side a skill
    // whose scene buff takes a tenth of each enemy's health a second, for 3 seconds.
    [Fact]
    public void LevelSceneSkillPutsItsBuffOnTheEnemiesForItsTime()
    {
        StartFirstLevel("scenic");
        LevelManager.Instance.ActorPause(true);
        Assert.True(SceneSkillUtil.Instance.IsExistPassiveSkill(60001));
        ActorBasicState enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        ActorBasicState player = LevelManager.Instance.GetActorList(Camp.Player)[0];
        GameRun.Until(() => enemy.Health < enemy.MaxHealth, "the scene buff's tick");
        Assert.Equal(enemy.MaxHealth * 0.9f, enemy.Health, 1);
        Assert.Equal(player.MaxHealth, player.Health);
        GameRun.Frames(100);
        float health = enemy.Health;
        Assert.True(health < enemy.MaxHealth * 0.9f * 0.9f);
        GameRun.Frames(40);
        Assert.Equal(health, enemy.Health);
    }

    // Hit effects and shake.
    [Fact]
    public void HitPlaysItsEffectAndShakesTheCamera()
    {
        StartFirstLevel("shaker");
        ActorBasicState enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        Vector3 cameraPosition = GameSceneManager.Instance.ActiveCameraTransfom.position;
        GameRun.Until(() => enemy.Health < enemy.MaxHealth, "a hit");
        GameRun.Frames(1);
        Assert.NotEqual(cameraPosition, GameSceneManager.Instance.ActiveCameraTransfom.position);
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("HitEffect"));
        // The shake lasts 0.2 s and leaves the camera where it stood.
        LevelManager.Instance.ActorPause(true);
        GameRun.Frames(6);
        Assert.Equal(cameraPosition, GameSceneManager.Instance.ActiveCameraTransfom.position);
    }

    // Buffs: applied, working and expiring.
    [Fact]
    public void BuffMakesTheActorUnbeatableUntilItExpires()
    {
        StartFirstLevel("buffed");
        ActorAttackState player = LevelManager.Instance.GetActorList(Camp.Player)[0].Attack;
        player.AddBuff(1, 1, player);
        Assert.IsType<UnbeatableBuff>(player.FindBuff(1));
        // The templates keep their values encrypted and give them back exactly.
        HurtAndCyclicalBuff.Values dot = HurtAndCyclicalBuff.Decrypt(((HurtAndCyclicalBuff)BuffManager.Instance.GetTemplate(25)).Value[0]);
        Assert.Equal(new[] { 0.02f, 0.01f, 50f }, new[] { dot.immediatePct, dot.sustainedPct, dot.maxSusValue });
        float health = player.Actor.Health;
        GameRun.Frames(8);
        Assert.True(player.Actor.IsInvincible);
        Assert.Equal(health, player.Actor.Health);
        GameRun.Until(() => player.FindBuff(1) == null, "the buff's end");
        Assert.False(player.Actor.IsInvincible);
        GameRun.Until(() => player.Actor.Health < health, "a hit after the buff");
    }

    // Passive skills: a skill's passive skill fires on its timer and adds its buff.
    [Fact]
    public void PassiveSkillAddsItsBuffOnItsTimer()
    {
        StartFirstLevel("passive");
        // The fighters hold still; the fighter learns the skill that carries the passive skill.
        LevelManager.Instance.ActorPause(true);
        ActorAttackState fighter = LevelManager.Instance.GetActorList(Camp.Player)[0].Attack;
        fighter.AddSkill(new Skill(100301, 0));
        GameRun.Until(() => fighter.FindBuff(1) != null, "the passive skill's buff");
        Assert.True(fighter.Actor.IsInvincible);
        GameRun.Until(() => fighter.FindBuff(1) == null, "the buff's end");
        GameRun.Until(() => fighter.FindBuff(1) != null, "the next cycle");
    }

    // Pause, reload, invalid battle.
    [Fact]
    public void FightPausesReloadsAndLeavesWhenInvalid()
    {
        StartFirstLevel("pauser");
        Assert.Null(GameRun.Run("click " + BATTLE_UI + "FightPauseController/btnPause"));
        Assert.True(LevelManager.Instance.IsScenePaused);
        ActorBasicState enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        float health = enemy.Health;
        GameRun.Frames(60);
        Assert.Equal(health, enemy.Health);
        // The pause menu (not in this build) resumes the scene.
        LevelManager.Instance.ScenePause(false);
        GameRun.Until(() => enemy.Health < health, "the fight going on");

        // Game over's restart loads the level again: the fight starts over.
        Object.FindObjectOfType<GameOver>().RestartLevel();
        GameRun.Until(() => LevelManager.Instance.IsBattleStart && LevelManager.Instance.GetActorList(Camp.Enemy).Count == 1, "the level again");
        enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        Assert.Equal(enemy.MaxHealth, enemy.Health);
        Assert.True(Battle.IsBattleRunning);

        Battle.InvalidBattle();
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the invalid notice");
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle, "the main level");
        Assert.False(Battle.IsBattleSuccess);
    }

    // Line-ups on the prepare panel, and the arena challenge fought to its end.
    [Fact]
    public void ArenaChallengeShowsTheLineUpsFightsAndMovesTheRanks()
    {
        LogInToMain();
        Assert.Null(GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/Arena"));
        ArenaPanel arena = null;
        GameRun.Until(() => (arena = Object.FindObjectOfType<ArenaPanel>()) != null
            && arena.oppents.Exists(o => o.opponentName.text == "Chiyo"), "the opponents");
        ArenaOpponentInfo chiyo = Boot.Server.World.FindAccount("tester").FindPlayer(37).Seed.arenaPlayers.Find(o => o.PlayerName == "Chiyo");
        int chiyoRank = chiyo.Rank;
        // A picture title is worn.
        Assert.Equal(WearResult.Success, Singleton<GameManager>.Instance.TitleMgr.ReqChangeTitleState(3));
        GameRun.Until(() => Singleton<GameManager>.Instance.TitleMgr.CurWearedTitleId == 3, "the worn picture title");
        // The opponent's head button selects it.
        arena.oppents.Find(o => o.opponentName.text == "Chiyo").SelectOpponent();
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.MulitipleBattlePanel), "the prepare panel");
        MulitipleBattlePanel prepare = Object.FindObjectOfType<MulitipleBattlePanel>();
        Assert.Contains("Chiyo", GameRun.Run("dump " + Path(prepare.enemyGroupShow.transform)));
        Assert.Contains("Tester", GameRun.Run("dump " + Path(prepare.selfGroupShow.transform)));
        // Each fighter's portrait from the characters' art.
        Assert.Contains("portrait  sprite: Portrait1002", GameRun.Run("dump " + Path(prepare.selfGroupShow.transform)));

        // Start pressed twice asks for the fight once.
        Assert.Null(GameRun.Run("click " + Path(prepare.btnStart.transform)));
        Assert.Null(GameRun.Run("click " + Path(prepare.btnStart.transform)));
        GameRun.Until(() => Battle.IsBattleRunning, "the arena fight");
        Assert.Equal(BattleSystemType.Arena, Battle.CurBattleSystemType);
        Assert.Equal(3, LevelManager.Instance.GetActorList(Camp.Player).Count);
        // The worn title's badge over each of the player's fighters, a picture title's from
        // the battle scene's title pictures.
        Assert.Equal(3, Regex.Matches(GameRun.Run("dump " + BATTLE_UI + "GlobalDynamicRoot"), "playerSprTitle  sprite: title_3").Count);
        Assert.Same(LevelManager.Instance.GetActorList(Camp.Player)[0].transform, GameObject.Find(BATTLE_UI + "GlobalDynamicRoot").GetComponentInChildren<PlayerTitlePanel>().followTarget.Target);
        Assert.Equal(chiyo.OppoCharacterInfos.Count, LevelManager.Instance.GetActorList(Camp.Enemy).Count);
        // The arena's time limit counts down on the battle screen.
        GameRun.Frames(30);
        Assert.Matches("countDownLabel  label: \"8[89]\"", GameRun.Run("dump " + BATTLE_UI + "FightStatisticsPanel"));
        // The answer that started the fight took the network lock overlay down across the level change.
        Assert.Null(GameObject.Find("UI Root (Lock)/LockMsgPanel"));
        // The arena can't pause; its pause button offers to go on or to leave, and going on
        // keeps the fight running.
        Assert.Null(GameRun.Run("click " + BATTLE_UI + "FightPauseController/btnPause"));
        GameRun.Until(() => GameRun.IsOpened(QUIT), "the quit panel");
        Assert.False(LevelManager.Instance.IsScenePaused);
        Assert.Null(GameRun.Run("click " + QUIT + "/btnContinue"));
        Assert.False(GameRun.IsOpened(QUIT));
        // The Monk's second skill brings every buff to the fight: its passive skills put them on
        // its side and on the enemies, its crit skill (on a crit, forced here) a dying countdown
        // on the one it hit.
        LevelManager.Instance.GetActorList(Camp.Player).Find(a => a.Id == 1003).Attack.Crit = 100;
        HashSet<System.Type> applied = new HashSet<System.Type>();
        GameRun.Until(() =>
        {
            foreach (ActorBasicState actor in LevelManager.Instance.GetActorList(Camp.Player).Concat(LevelManager.Instance.GetActorList(Camp.Enemy)))
            {
                actor.Attack.BuffList.ForEach(buff => applied.Add(buff.GetType()));
            }
            return GameRun.IsOpened(BATTLE_UI + "DamageStatisticsPanel");
        }, "the damage panel", 6000);
        Assert.Empty(typeof(Buff).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Buff)) && !t.IsAbstract).Except(applied));
        Assert.True(Battle.IsBattleSuccess);
        GameRun.Until(() => Singleton<GameManager>.Instance.ArenaMgr.SelfArenaInfo.Rank == chiyoRank, "the new rank");
        Assert.Equal(4, Singleton<GameManager>.Instance.ArenaMgr.SelfArenaInfo.LeftCount);

        Assert.Null(GameRun.Run("click " + BATTLE_UI + "ButtonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle, "the main level");

        // The next challenge is left through the pause button's quit: back to the main level,
        // the arena open again.
        GameRun.Until(() => (arena = Object.FindObjectOfType<ArenaPanel>()) != null
            && Singleton<GameManager>.Instance.ArenaMgr.FightCD > 0, "the arena again");
        // The cooldown is cleared for soul, as the arena's fight-now question does.
        Assert.True(Singleton<GameManager>.Instance.ArenaMgr.ClearCDTime());
        ArenaOpponent next = null;
        GameRun.Until(() => Singleton<GameManager>.Instance.ArenaMgr.FightCD == 0
            && (next = arena.oppents.Find(o => o.opponentName.text.Length > 0)) != null, "the cooldown cleared");
        next.SelectOpponent();
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.MulitipleBattlePanel), "the prepare panel again");
        Assert.Null(GameRun.Run("click " + Path(Object.FindObjectOfType<MulitipleBattlePanel>().btnStart.transform)));
        GameRun.Until(() => Battle.IsBattleRunning, "the next fight");
        Assert.Null(GameRun.Run("click " + BATTLE_UI + "FightPauseController/btnPause"));
        GameRun.Until(() => GameRun.IsOpened(QUIT), "the quit panel again");
        Assert.Null(GameRun.Run("click " + QUIT + "/btnExit"));
        GameRun.Until(() => UIManager.Instance.IsPanelOpend(PanelType.AlertMessage), "the quit question");
        Assert.Null(GameRun.Run("click UI Root/UI Root Shared(Clone)/AlertMessage(Clone)/btnItemYesChoice"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle && UIManager.Instance.IsPanelOpend(PanelType.ArenaPanel), "the main level again");
        Assert.False(Battle.IsBattleSuccess);
    }

    private static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }

    /// <summary>Destiny, open at level 12: the event menu's row starts the player's next fight.</summary>
    private static void StartNextDestinyFight()
    {
        Assert.Null(GameRun.Run("click " + Boot.MAIN_SCREEN + "/SystemGrid/Camp"));
        GameRun.Until(() => GameRun.IsOpened(MENU), "the event menu");
        Assert.Null(GameRun.Run("click " + MENU + "/menuList2/btn"));
        GameRun.Until(() => Battle.IsBattleRunning, "the destiny fight");
    }

    [Fact]
    public void DestinyRowFightsTheNextFightWhoseWinShowsAndPaysItsRewards()
    {
        LogInToMain();
        GameServer.Player player = Boot.Server.World.FindAccount("tester").FindPlayer(37);
        int pieces = Singleton<GameManager>.Instance.ItemMgr.GetItemCount(2001);
        StartNextDestinyFight();
        GameRun.Until(() => GameRun.IsOpened(BATTLE_UI + "DestinyWinController/buttonAreaPanel"), "the destiny result", 6000);
        Assert.True(Singleton<GameManager>.Instance.DestinyMgr.IsBattleSuccess);
        string result = GameRun.Run("dump " + BATTLE_UI + "DestinyWinController");
        Assert.Contains("avatarLabel  label: \"Swordsman\"", result);
        Assert.Contains("titleLabel  label: \"Rewards\"", result);
        Assert.Contains("rewardLabel  label: \"" + LanUtil.GetLanStr(100101) + " x5\"", result);
        Assert.DoesNotContain("btnRetry", result);
        Assert.False(GameRun.IsOpened(BATTLE_UI + "DamageStatisticsPanel"));

        // The win's rewards reach the player's items on the server, and the next fight is the second.
        GameRun.Until(() => Singleton<GameManager>.Instance.ItemMgr.GetItemCount(2001) == pieces + 5
            && Singleton<GameManager>.Instance.DestinyMgr.NextFightId == 2, "the rewards");
        Assert.Equal(pieces + 5, player.Items[2001]);

        Assert.Null(GameRun.Run("click " + BATTLE_UI + "DestinyWinController/buttonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle && UIManager.Instance.IsUIGroupLoaded, "the main level");
        GameRun.Frames(2);
        StartNextDestinyFight();
        Assert.Equal(1003, LevelManager.Instance.GetActorList(Camp.Enemy)[0].Id);
    }

    [Fact]
    public void FightWhoseTimeRunsOutIsLostAndShowsTheLoseScreen()
    {
        LogInToMain();
        Assert.True(Singleton<GameManager>.Instance.DestinyMgr.StartFight(1));
        GameRun.Until(() => Battle.IsBattleRunning, "the destiny fight");
        LevelManager.Instance.ActorPause(true);
        GameRun.Until(() => GameRun.IsOpened(BATTLE_UI + "DestinyWinController/buttonAreaPanel"), "the destiny result", 2000);
        Assert.False(Battle.IsBattleSuccess);
        Assert.All(LevelManager.Instance.GetActorList(Camp.Player), a => Assert.True(a.IsAlive));
        string result = GameRun.Run("dump " + BATTLE_UI + "DestinyWinController");
        Assert.Contains("losePanel\n    avatarLabel  label: \"Archer\"", result);
        Assert.Contains("btnRetry", result);
        Assert.Empty(Singleton<GameManager>.Instance.DestinyMgr.RewardItems);

        // Fighting again loads the level anew.
        Assert.Null(GameRun.Run("click " + BATTLE_UI + "DestinyWinController/buttonAreaPanel/btnRetry"));
        GameRun.Until(() => Battle.IsBattleRunning && LevelManager.Instance.GetActorList(Camp.Enemy).Count == 1, "the fight again");
    }

    /// <summary>The hurt path: a dash dodges, invincibility and an intact defence take nothing,
    /// a broken defence lets the hit through, less the mitigation.</summary>
    [Fact]
    public void HurtPathDodgesBlocksAndMitigates()
    {
        StartFirstLevel("hurt");
        LevelManager.Instance.ActorPause(true);
        ActorAttackState attacker = LevelManager.Instance.GetActorList(Camp.Player)[0].Attack;
        ActorBasicState target = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        float health = target.Health;

        target.BaseState = ActorBaseState.Dash;
        target.OnHurt(attacker, 100, false);
        target.BaseState = ActorBaseState.Defend;
        target.OnHurt(attacker, 100, false);
        target.IsInvincible = true;
        target.IsDefenceBroken = true;
        target.OnHurt(attacker, 100, false);
        Assert.Equal(health, target.Health);

        target.IsInvincible = false;
        target.Attack.Attributes.finalMitigationPct = 0.25f;
        target.OnHurt(attacker, 100, true);
        Assert.Equal(health - 75, target.Health);
        Assert.True(target.IsCritHurt);
        Assert.Same(target.Attack, attacker.Sufferer);
        Assert.Same(attacker, target.Attack.Attacker);
    }

    [Fact]
    public void FirstLevelIsFoughtToItsEndAndLeadsBackToMain()
    {
        StartFirstLevel("rookie");
        Assert.Equal("Level101", LevelManager.Instance.CurLevel);
        Assert.Single(LevelManager.Instance.GetActorList(Camp.Player));
        ActorBasicState enemy = LevelManager.Instance.GetActorList(Camp.Enemy)[0];
        Assert.Equal(1002, enemy.Id);
        // The enemy's attributes grow with level, stage and growth as the player's do; both sides'
        // crit (500 and 1000 ten-thousandths) in the percent the attack reads.
        Assert.Equal(1000 * Character.GetGrowthRatio(1, 1, 1), enemy.MaxHealth, 3);
        Assert.Equal(10, enemy.Attack.Crit, 3);
        Assert.Equal(5, LevelManager.Instance.GetActorList(Camp.Player)[0].Attack.Crit, 3);
        float start = Time.time;

        // Both fighters cast their skills, one cast per cooldown, and their bars follow; a hit that
        // is no crit counts in the combo.
        GameRun.Until(() => BattleStatisticsManager.Instance.MaxComboHitCount > 0, "a hit");
        // A bar reads its actor from the frame after it is made.
        GameRun.Frames(2);
        SkillInstance skill = LevelManager.Instance.GetActorList(Camp.Player)[0].Attack.SkillList[0];
        Assert.Equal(SkillState.Cooling, skill.SkillState);
        Assert.Matches("hpBar  value: 0\\.\\d+", GameRun.Run("dump " + BATTLE_UI + "HUDRoot"));

        GameRun.Until(() => !Battle.IsBattleRunning, "the end of the fight");
        float fight = Time.time - start;
        Assert.False(enemy.IsAlive);
        Assert.True(Battle.IsBattleSuccess);
        GameRun.Until(() => Singleton<GameManager>.Instance.Mission.IsCompleteFirstLevel(), "the first level recorded");
        Assert.Equal(1, BattleStatisticsManager.Instance.KillCount);
        string panel = GameRun.Run("dump " + BATTLE_UI + "DamageStatisticsPanel");
        Assert.True(GameObject.Find(BATTLE_UI + "DamageStatisticsPanel/playerWin").activeSelf);
        // The winner came out badly hurt, the loser down; each dealt all its side's damage.
        Assert.Matches("playerList0\n    labelName  label: \"Swordsman\"\n    labelDamage  label: \"\\d+ \\(100%\\)\"", panel);
        Assert.Contains("labelInjury  label: \"" + LanUtil.GetLanStr(2557) + "\"", panel);
        Assert.Contains("labelInjury  label: \"" + LanUtil.GetLanStr(2558) + "\"", panel);
        // Time alive counts from the fight's start: the loser's until it fell, the winner's the whole fight.
        MatchCollection times = Regex.Matches(panel, "labelLiveTime  label: \"(-?\\d+)s\"");
        Assert.Equal(2, times.Count);
        Assert.All(times, m => Assert.InRange(int.Parse(m.Groups[1].Value), fight - 3, fight + 2));
        // The level's own enemies go by their first fighter's name; the auras show their standing.
        Assert.Contains("labelEnemyName  label: \"Team Archer\"", panel);
        Assert.Contains("playerSoulPressDamage\n    labelName  label: \"Aura even\"\n    labelDamage", panel);

        Assert.Null(GameRun.Run("click " + BATTLE_UI + "ButtonAreaPanel/btnConfirm"));
        GameRun.Until(() => LevelManager.Instance.IsMainLevel && !Battle.IsInBattle, "the main level");
    }
}
