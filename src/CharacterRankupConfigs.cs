/*
 * Serialized rank-up table: Unity stores only _configList, and OnAfterDeserialize rebuilds the
 * _configs dictionary keyed by each row's Id, which GetConfigById reads. OnBeforeSerialize writes
 * the dictionary's rows back into the list, so lookups work only after a deserialize has run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CharacterRankupConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, CharacterRankupConfig> _configs;
    [SerializeField]
    private List<CharacterRankupConfig> _configList;

    public CharacterRankupConfig GetConfigById(int id)
    {
        CharacterRankupConfig config = null;
        // An id with no row leaves config null, which is returned; the warning shows only in debug
        // builds.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CharacterRankupConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CharacterRankupConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws if two rows share an Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CharacterRankupConfig>();
        _configList.AddRange(_configs.Values);
    }
}
