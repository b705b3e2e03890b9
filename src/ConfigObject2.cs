using UnityEngine;

/// <summary>
/// The skill and monster tables, kept in an asset of their own (Prefabs/Config/Config2/ConfigObj2).
/// </summary>
public class ConfigObject2 : ScriptableObject
{
    public SkillConfigs skillConfig;
    public MonsterConfigs monsterConfig;
}
