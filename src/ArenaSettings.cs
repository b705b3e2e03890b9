/*
 * Holds ArenaSetting rows in a dictionary keyed by ConfigID for lookup by ID. LoadConfig fills the
 * dictionary, or it is rebuilt from the serialized list after Unity deserializes, and it is copied
 * back into that list before serializing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 竞技场配置 config
/// </summary>
[System.Serializable]
public class ArenaSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, ArenaSetting> _configs;
     [SerializeField]
    private List<ArenaSetting> _configList;

    public ArenaSettings()
    {
    }

    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, ArenaSetting>(path, "ConfigID");
    }

    /// <summary>
    /// Returns null for an unknown ID and logs a warning only when Global.DEBUG is set;
    /// FindConfigById is the form that does not log.
    /// </summary>
    public ArenaSetting GetConfigById(int id)
    {
        ArenaSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ArenaSetting config for: " + id);
        }

        return config;
    }

    public ArenaSetting FindConfigById(int id)
    {
        ArenaSetting config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public Dictionary<int, ArenaSetting> Configs
    {
        get { return this._configs; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ArenaSetting>();

        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated ConfigID makes Add throw, so the IDs in the list must be unique.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ArenaSetting>();
        _configList.AddRange(_configs.Values);
    }
}
