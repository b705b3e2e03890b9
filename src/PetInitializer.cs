/*
 * Keeps the passive skills attached to one actor and rebuilds them on each InitPet call. InitPet
 * disables and drops the previous skills. It then collects skill id and level pairs from the
 * battle's player or enemy pet skill list, chosen by the actor's camp, and creates one instance
 * per distinct id through PassiveSkillManager. The new skills are enabled against the actor's
 * attack component only for the Pig follow type, and only once the level's battle has started.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetInitializer : MonoBehaviour
{
    private List<PassiveSkill> _passiveSkillList = new List<PassiveSkill>();
    private List<PassiveSkillConfig> passiveSkills =new List<PassiveSkillConfig>();

    void Start()
    {
       
    }

    public List<PassiveSkill> PassiveSkillList
    {
        get
        {
            return _passiveSkillList;
        }
    }

    /// <summary>
    /// Old skills are disabled before the list is cleared, so a reused initializer does not leave
    /// earlier effects active. An actor that is neither Player nor Enemy ends up with no skills.
    /// </summary>
    public void InitPet(ActorBasicState actor,ActorFollowType type)
    {
        if (_passiveSkillList.Count != 0)
        {
            for (int i = 0; i < _passiveSkillList.Count; i++)
            {
                _passiveSkillList[i].Disable();
            }
        }

        _passiveSkillList.Clear();
        passiveSkills.Clear();

        if (actor.Attack.Camp == Camp.Player)
        { 
            List<FightSkillInfo> fightSkill_player = GameManager.Instance.Battle.PlayerPetSkillList;
            if (fightSkill_player.Count != 0)
            {
                for (int i = 0; i < fightSkill_player.Count; i++)
                {
                    FightSkillInfo fightSkill = fightSkill_player[i];

                    passiveSkills.Add(new PassiveSkillConfig(fightSkill.SkillId,fightSkill.SkillLevel));
                }
            }
        }
        if(actor.Attack.Camp==Camp.Enemy )
        {
            List<FightSkillInfo> fightSkill_enemy = GameManager.Instance.Battle.EnemyPetSkillList;
            if (fightSkill_enemy.Count != 0)
            {
                for (int i = 0; i < fightSkill_enemy.Count; i++)
                {
                    FightSkillInfo fightSkill = fightSkill_enemy[i];

                    passiveSkills.Add(new PassiveSkillConfig(fightSkill.SkillId, fightSkill.SkillLevel));
                }
            }
        }
        
        for (int i = 0; i < passiveSkills.Count; i++)
        {
            AddPassiveSkill(passiveSkills[i]);
        }

        // For other follow types the skills are created but not enabled here; InitPassiveSkills is
        // public and can enable them later.
        if (type == ActorFollowType.Pig)
            InitPassiveSkills(actor);
    }

    /// <summary>
    /// Does nothing before the battle starts; each call after that calls Enable on every skill in
    /// the list.
    /// </summary>
    public void InitPassiveSkills(ActorBasicState actor)
    {
        if (LevelManager.Instance.IsBattleStart && PassiveSkillList.Count != 0)
        {
            for (int i = 0; i < PassiveSkillList.Count; i++)
            {
                PassiveSkill passiveSkill = PassiveSkillList[i];
                passiveSkill.Enable(actor.Attack);
            }
        }
    }

    /// <summary>
    /// Duplicate ids are rejected with a debug warning and the first level is kept: configs (7,
    /// level 2) then (7, level 5) leave skill 7 at level 2. A null from CreateInstance is skipped
    /// without a warning.
    /// </summary>
    public void AddPassiveSkill(PassiveSkillConfig skillConfig)
    {
        PassiveSkill passiveSkill = FindPassiveSkill(skillConfig.id);
        if (passiveSkill != null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("Passive skill {0} was already added", skillConfig.id));
            }
            return;
        }

        passiveSkill = SceneSingleton<PassiveSkillManager>.Instance.CreateInstance(skillConfig.id);
        if (passiveSkill != null)
        {
            passiveSkill.Level = skillConfig.level;
            _passiveSkillList.Add(passiveSkill);
        }
    }

    /// <summary>
    /// Linear search by Id; returns null when the id is absent.
    /// </summary>
    public PassiveSkill FindPassiveSkill(int id)
    {
        for (int i = 0; i < _passiveSkillList.Count; i++)
        {
            PassiveSkill passiveSkill = _passiveSkillList[i];
            if (passiveSkill.Id == id)
            {
                return passiveSkill;
            }
        }

        return null;
    }
}
