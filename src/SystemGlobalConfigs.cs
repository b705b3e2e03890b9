/*
 * Per-battle-system global settings are keyed by id. Unity persists only the list, and
 * OnAfterDeserialize builds the lookup dictionary from it, which both GetConfigById and the static
 * helper depend on. OnBeforeSerialize copies the dictionary's values back into a new list. A
 * missing id returns null, with a warning logged only in debug builds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SystemGlobalConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SystemGlobalConfig> _configs;
    [SerializeField]
    private List<SystemGlobalConfig> _configList;

    public SystemGlobalConfig GetConfigById(int id)
    {
        SystemGlobalConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SystemGlobalConfig config for: " + id);
        }

        return config;
    }

    /// <summary>
    /// Rows are keyed by the battle system type.
    /// </summary>
    public static SystemGlobalConfig GetSystemGlobalConfig(BattleSystemType systemType)
    {
        // The enum is cast straight to int, so a BattleSystemType whose value is 3 reads row id 3.
        // A type with no matching row yields null, and callers must handle that.
        return Singleton<ConfigManager>.Instance.SystemGlobalConfig.GetConfigById((int)systemType);
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SystemGlobalConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Each Id must be unique, since Dictionary.Add throws on a duplicate key.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SystemGlobalConfig>();
        _configList.AddRange(_configs.Values);
    }
}
