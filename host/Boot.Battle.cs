// The start, battle area: the objects of a battle level's scene, with their inspector values,
// created each time such a scene loads (scenes are not here): the HUD root for the HP bars, the
// fight's statistics, and the spawner with the level's own enemies.
using System.Collections.Generic;
using UnityEngine;

public static partial class Boot
{
    /// <summary>The enemies each level's scene holds: character id, stage, growth level, skill.</summary>
    private static readonly Dictionary<string, int[][]> LevelEnemies = new Dictionary<string, int[][]>
    {
        { "Level101", new[] { new[] { 1002, 1, 1, 100201 } } },
        { "Level102", new[] { new[] { 1002, 1, 1, 100201 }, new[] { 1003, 1, 1, 100301 } } },
        { "Level103", new[] { new[] { 1003, 2, 2, 100301 } } },
    };

    static partial void AddBattlePanels(List<UIManager.PanelPrefabConfig> list)
    {
        list.Add(PanelConfig(PanelType.MulitipleBattlePanel, "MulitipleBattlePanel", UIGroupType.Main));
        // The destiny result's reward panel holds its own title, which the result shows.
        Resources.PrefabBuilders["DestinyWinController"] = go => go.GetComponent<DestinyWinController>().rewardItemPanel.titleLabel.text = "Rewards";
    }

    static partial void OnBattleSceneLoaded(string sceneName)
    {
        BattleMgr battleMgr = Singleton<GameManager>.Instance.Battle;
        LevelManager levelMgr = Singleton<LevelManager>.Instance;
        if (!battleMgr.IsInBattle || sceneName == levelMgr.MainLevel || sceneName == levelMgr.loginLevel)
        {
            return;
        }
        GameObject uiRoot = new GameObject("UI Root (Battle)");
        uiRoot.AddComponent<UIRoot>();
        GameObject hudRoot = new GameObject("HUDRoot");
        hudRoot.transform.SetParent(uiRoot.transform, false);
        hudRoot.AddComponent<HUDRoot>();
        // The title badges over the fighters, and the pictures they show.
        CreateTitleIcons(Tag.BATTLE_RESOURCE_CONFIG);
        GameObject dynamicRoot = new GameObject("GlobalDynamicRoot");
        dynamicRoot.SetActive(false);
        dynamicRoot.transform.SetParent(uiRoot.transform, false);
        dynamicRoot.AddComponent<GlobalDynamicRoot>().titleItem = Resources.Load<GameObject>("PlayerTitlePanel").GetComponent<PlayerTitlePanel>();
        dynamicRoot.SetActive(true);
        new GameObject("BattleStatisticsManager").AddComponent<BattleStatisticsManager>();
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<SetActiveCamera>();
        new GameObject("DynamicHudManager").AddComponent<DynamicHudManager>();
        new GameObject("ScreenRecordMgr").AddComponent<ScreenRecordMgr>();
        Instance<FightStatisticsPanel>("FightStatisticsPanel", uiRoot.transform);
        FightPauseController pause = Instance<FightPauseController>("FightPauseController", uiRoot.transform);
        EventDelegate.Add(pause.btnPause.onClick, pause.ScenePause);
        Instance<FightInvalidController>("FightInvalidController", uiRoot.transform);
        Instance<GameOver>("GameOver", uiRoot.transform);
        // The trial bar is a panel of its own, closed outside the trial.
        GameObject trialPrefab = Resources.Load<GameObject>("IchigoTrialHpBarPanel");
        if (trialPrefab.GetComponent<OpenClosePanel>() == null)
        {
            trialPrefab.AddComponent<OpenClosePanel>();
        }
        Instance<IchigoTrialHpBarPanel>("IchigoTrialHpBarPanel", uiRoot.transform);
        // The damage panel hears of the finish before the settlement opens it.
        DamageStatisticsPanel damagePanel = Instance<DamageStatisticsPanel>("DamageStatisticsPanel", uiRoot.transform);
        ButtonAreaPanel buttonArea = Instance<ButtonAreaPanel>("ButtonAreaPanel", uiRoot.transform);
        // The result screens of the systems that have their own.
        Instance<DestinyWinController>("DestinyWinController", uiRoot.transform);
        Instance<ExploreWinController>("ExploreWinController", uiRoot.transform);
        Instance<EscortWinController>("EscortWinController", uiRoot.transform);
        GameObject finish = new GameObject("LevelFinishManager");
        finish.SetActive(false);
        LevelFinishManager finishMgr = finish.AddComponent<LevelFinishManager>();
        finishMgr.damagePanel = damagePanel.GetComponent<OpenClosePanel>();
        finishMgr.buttonAreaPanel = buttonArea;
        finish.SetActive(true);

        GameObject hpBarPrefab = Resources.Load<GameObject>("HpBar");
        if (hpBarPrefab.GetComponent<UIFollowTarget>() == null)
        {
            hpBarPrefab.AddComponent<UIFollowTarget>();
        }
        GameObject spawner = new GameObject("SpawnManager");
        spawner.SetActive(false);
        SpawnManager spawnMgr = spawner.AddComponent<SpawnManager>();
        spawnMgr.hpBarPrefab = hpBarPrefab;
        spawnMgr.attackBlock.hitEffect = "HitEffect";
        spawnMgr.attackBlock.hitEffectRandomDirection = new Vector3(-30, 30, 0.2f);
        spawnMgr.attackBlock.shakeTime = 0.2f;
        spawnMgr.attackBlock.shakeAmplitude = new Vector2(0.1f, 0.1f);
        spawnMgr.attackBlock.shakeFrequency = 20;
        int[][] enemies;
        if (LevelEnemies.TryGetValue(sceneName, out enemies))
        {
            foreach (int[] enemy in enemies)
            {
                CharacterInfos info = new CharacterInfos();
                info.CharId = enemy[0];
                info.StageLevel = enemy[1];
                info.GrowthLevel = enemy[2];
                SkillInfo skill = new SkillInfo();
                skill.SkillId = enemy[3];
                info.SkillInfos.Add(skill);
                spawnMgr.enemyList.Add(info);
            }
        }
        spawner.SetActive(true);
    }
}
