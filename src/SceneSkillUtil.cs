/*
 * Holds the scene skills of both camps for the current battle and ties their lifetime to
 * LevelManager events. Init clears the previous set and clones one instance per skill entry
 * through SceneSkillManager, tagging each with its level and owning camp. The skills are enabled
 * together once the scene reports ScenePreLoaded, and are disabled and dropped when the level
 * finishes. Lookups scan the list linearly by id, optionally filtered by camp.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 用于管理场景技能
/// </summary>
public class SceneSkillUtil : Singleton<SceneSkillUtil>
{
    /// <summary>
    /// Holds at most one entry per (id, camp) pair, which AddSkill enforces.
    /// </summary>
    private List<SceneSkill> _skillList = new List<SceneSkill>();

    protected override void Awake()
    {
        base.Awake();

        LevelManager levelManager = Singleton<LevelManager>.Instance;
        levelManager.LevelSceneEvent += OnLevelStart;
        levelManager.LevelFinishedEvent += OnLevelFinished;
    }

    /// <summary>
    /// Unsubscribes only if the LevelManager instance still exists.
    /// </summary>
    protected override void OnDestroy()
    {
        LevelManager levelManager = Singleton<LevelManager>.Instance;
        if (levelManager != null)
        {
            levelManager.LevelSceneEvent -= OnLevelStart;
            levelManager.LevelFinishedEvent -= OnLevelFinished;
        }

        base.OnDestroy();
    }

    private void OnLevelFinished()
    {
        UnInit();
    }

    // 战斗准备好
    private void OnLevelStart(LevelSceneEventType type)
    {
        if (type != LevelSceneEventType.ScenePreLoaded)
        {
            return;
        }

        EnableSkill();
    }

    /// <summary>
    /// A second skill with the same id for the same camp is ignored, though each camp may hold its
    /// own copy. An id without a template produces no instance and is dropped here.
    /// </summary>
    public void AddSkill(FightSkillInfo skillInfo, Camp camp)
    {
        // 重复判断
        int id = skillInfo.SkillId;
        SceneSkill skill = FindSkill(id, camp);
        if (skill != null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Scene skill {0} camp:{1} was already added", id, camp));
            }
            return;
        }

        skill = Singleton<SceneSkillManager>.Instance.CreateInstance(id);
        if (skill != null)
        {
            skill.Level = skillInfo.SkillLevel;
            skill.OwnerCamp = camp;
            _skillList.Add(skill);
        }
    }

    // 允许技能生效
    private void EnableSkill()
    {
        for (int j = 0; j < _skillList.Count; ++j)
        {
            SceneSkill skill = _skillList[j];
            skill.Enable();
        }
    }

    // 移除技能
    private void ClearPassiveSkill()
    {
        // Each skill is disabled before the list is cleared, so their buffs and timers are
        // released through Disable.
        for (int j = 0; j < _skillList.Count; ++j)
        {
            _skillList[j].Disable();
        }

        _skillList.Clear();
    }

    public SceneSkill FindSkill(int id, Camp camp)
    {
        for (int i = 0; i < _skillList.Count; ++i)
        {
            SceneSkill skill = _skillList[i];
            if (skill.Id == id && skill.OwnerCamp == camp)
            {
                return skill;
            }
        }
        return null;
    }

    /// <summary>
    /// True if either camp's copy of the skill has triggered.
    /// </summary>
    public bool IsTriggPassiveSkill(int id)
    {
        for (int i = 0; i < _skillList.Count; ++i)
        {
            SceneSkill skill = _skillList[i];
            if (skill.Id == id && skill.IsTriggered)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsExistPassiveSkill(int id)
    {
        for (int i = 0; i < _skillList.Count; ++i)
        {
            SceneSkill skill = _skillList[i];
            if (skill.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Calls UnInit first, so skills from a previous battle are disabled before the new ones are
    /// added. The new ones stay disabled until ScenePreLoaded arrives.
    /// </summary>
    public void Init(List<FightSkillInfo> playerSceneSkillList, List<FightSkillInfo> enemySceneSkillList)
    {
        UnInit();

        SceneSkillUtil psu = Singleton<SceneSkillUtil>.Instance;
        for (int i = 0; i < playerSceneSkillList.Count; ++i)
        {
            psu.AddSkill(playerSceneSkillList[i], Camp.Player);
        }
        for (int i = 0; i < enemySceneSkillList.Count; ++i)
        {
            psu.AddSkill(enemySceneSkillList[i], Camp.Enemy);
        }
    }

    private void UnInit()
    {
        ClearPassiveSkill();
    }
}
