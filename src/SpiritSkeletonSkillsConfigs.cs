/*
 * Indexes the spirit skeleton skill rows by Id once Unity has deserialized them as a list, so
 * FindConfigById is a dictionary lookup. Before serializing, the list is rebuilt from the
 * dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpiritSkeletonSkillsConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SpiritSkeletonSkillsConfig> _configs;
    [SerializeField]
    private List<SpiritSkeletonSkillsConfig> _configList;

    public SpiritSkeletonSkillsConfig FindConfigById(int id)
    {
        SpiritSkeletonSkillsConfig config = null;
        // An unknown id yields null, with no warning logged, so callers can use it as a membership
        // test.
        _configs.TryGetValue(id, out config);
        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpiritSkeletonSkillsConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // Rebuilt from the dictionary's values.
        _configList = new List<SpiritSkeletonSkillsConfig>();
        _configList.AddRange(_configs.Values);
    }
}
