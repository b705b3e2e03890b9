/*
 * Lookup of skill config rows: the serialized list becomes an id dictionary after loading, and
 * GetConfigById reads it, returning null for an unknown id and logging a warning in debug builds.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkillConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SkillConfig> _configs;
    [SerializeField]
    private List<SkillConfig> _configList;

    public SkillConfig GetConfigById(int id)
    {
        SkillConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SkillConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SkillConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A duplicate Id makes Add throw, which fails the load.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SkillConfig>();
        _configList.AddRange(_configs.Values);
    }
}
