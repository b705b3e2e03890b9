/*
 * Holds every ArchiveConfig row in a dictionary keyed by ArchiveID and answers lookups by ID. Rows
 * arrive either from LoadConfig or from Unity deserialization. Unity does not serialize a
 * Dictionary, so OnBeforeSerialize copies the rows into a serialized list and OnAfterDeserialize
 * rebuilds the dictionary from that list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图鉴 config
/// </summary>
[System.Serializable]
public class ArchiveConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ArchiveConfig> _configs;
     [SerializeField]
    private List<ArchiveConfig> _configList;

    public ArchiveConfigs()
    {
    }

    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, ArchiveConfig>(path, "ArchiveID");
    }

    /// <summary>
    /// Returns null for an unknown ID and logs a warning only when Global.DEBUG is set;
    /// FindConfigById gives the same result without logging.
    /// </summary>
    public ArchiveConfig GetConfigById(int id)
    {
        ArchiveConfig config = null;
        _configs.TryGetValue(id, out config);

        if (config == null && Global.DEBUG)
        {
            Debug.LogWarning("Failed to find ArchiveConfig config for: " + id);
        }

        return config;
    }

    public ArchiveConfig FindConfigById(int id)
    {
        ArchiveConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public Dictionary<int, ArchiveConfig> Configs
    {
        get { return this._configs; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ArchiveConfig>();

        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated ArchiveID, so the IDs in the list must be unique.
            _configs.Add(_configList[i].ArchiveID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ArchiveConfig>();
        _configList.AddRange(_configs.Values);
    }
}
