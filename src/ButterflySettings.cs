/*
 * Holds ButterflySetting rows in a dictionary keyed by ConfigId and answers lookups by ID. Because
 * Unity does not serialize a Dictionary, the rows are copied into a serialized list before saving
 * and rebuilt from it after loading.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 神秘蝴蝶杀配置 config
/// </summary>
[System.Serializable]
public class ButterflySettings : ISerializationCallbackReceiver
{
    /// <summary>
    /// Not serialized by Unity. It stays null until LoadConfig or OnAfterDeserialize fills it, and
    /// both lookups and OnBeforeSerialize use it directly.
    /// </summary>
    private Dictionary<int, ButterflySetting> _configs;
     [SerializeField]
    private List<ButterflySetting> _configList;

    public ButterflySettings()
    {
    }

    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, ButterflySetting>(path, "ConfigId");
    }

    /// <summary>
    /// Returns null for an unknown ID and logs a warning only when Global.DEBUG is set;
    /// FindConfigById is the form that does not log.
    /// </summary>
    public ButterflySetting GetConfigById(int id)
    {
        ButterflySetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ButterflySetting config for: " + id);
        }

        return config;
    }

    public ButterflySetting FindConfigById(int id)
    {
        ButterflySetting config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public Dictionary<int, ButterflySetting> Configs
    {
        get { return this._configs; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ButterflySetting>();

        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated ConfigId, so the IDs in the list must be unique.
            _configs.Add(_configList[i].ConfigId, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ButterflySetting>();
        _configList.AddRange(_configs.Values);
}
}
