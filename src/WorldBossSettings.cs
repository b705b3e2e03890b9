/*
 * Indexes the serialized world boss settings rows by ConfigID after Unity loads them, for
 * GetConfigById.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WorldBossSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, WorldBossSetting> _configs;
    [SerializeField]
    private List<WorldBossSetting> _configList;

    /// <summary>
    /// Returns null for a missing id, and logs a warning only in debug builds.
    /// </summary>
    public WorldBossSetting GetConfigById(int id)
    {
        WorldBossSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find WorldBossSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, WorldBossSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a duplicate ConfigID, so each must be unique.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Refilled from the dictionary's values, so the list order may differ from the loaded
        // order.
        _configList = new List<WorldBossSetting>();
        _configList.AddRange(_configs.Values);
    }
}
