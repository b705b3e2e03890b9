/*
 * Holds ArenaConfig reward rows in a dictionary keyed by ID and answers lookups by ID and by rank.
 * It mirrors the dictionary into a serialized list because Unity does not serialize a Dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竞技场奖励 config
/// </summary>
[System.Serializable]
public class ArenaConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ArenaConfig> _configs;
     [SerializeField]
        private List<ArenaConfig> _configList;

    public ArenaConfigs()
    {
    }

    /// <summary>
    /// Scans rows in dictionary enumeration order and returns the first one whose range contains
    /// rank, counting both ends. For example, a row with MinRank 11 and MaxRank 20 matches ranks 11
    /// and 20 but not 21. Returns null when no range covers the rank. If ranges overlap, whichever
    /// row is enumerated first wins.
    /// </summary>
    public ArenaConfig GetArenaConfigByRank(int rank)
    {
        ArenaConfig config = null;

        foreach (var item in _configs)
        {
            if (item.Value.MinRank <= rank && item.Value.MaxRank >= rank)
            {
                config = item.Value;
                break;
            }
        }

        return config;
    }

    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, ArenaConfig>(path, "ID");
    }

    public ArenaConfig GetConfigById(int id)
    {
        ArenaConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ArenaConfig config for: " + id);
        }

        return config;
    }

    public ArenaConfig FindConfigById(int id)
    {
        ArenaConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public Dictionary<int, ArenaConfig> Configs
    {
        get { return this._configs; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ArenaConfig>();

        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ArenaConfig>();
        _configList.AddRange(_configs.Values);
    }
}
