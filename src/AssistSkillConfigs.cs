/*
 * Holds AssistSkillConfig rows in a dictionary keyed by Id and answers lookups by ID. LoadConfig
 * fills the dictionary, or it is rebuilt from the serialized list after Unity deserializes, and it
 * is copied back into that list before serializing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 助战技能表 config
/// </summary>
[System.Serializable]
public class AssistSkillConfigs : ISerializationCallbackReceiver
{
    /// <summary>
    /// Not serialized by Unity. It stays null until LoadConfig or OnAfterDeserialize runs, and
    /// lookups before then throw because TryGetValue is called on it directly.
    /// </summary>
    private Dictionary<int, AssistSkillConfig> _configs;
     [SerializeField]
    private List<AssistSkillConfig> _configList;

    public AssistSkillConfigs()
    {
    }

    public void LoadConfig(string path)
    {
        _configs = ConfigLoader.Load<int, AssistSkillConfig>(path, "Id");
    }

    /// <summary>
    /// Returns null for an unknown ID and logs a warning only when Global.DEBUG is set;
    /// FindConfigById returns the same value silently.
    /// </summary>
    public AssistSkillConfig GetConfigById(int id)
    {
        AssistSkillConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find AssistSkillConfig config for: " + id);
        }

        return config;
    }

    public AssistSkillConfig FindConfigById(int id)
    {
        AssistSkillConfig config = null;
        _configs.TryGetValue(id, out config);
        return config;
    }

    public Dictionary<int, AssistSkillConfig> Configs
    {
        get { return this._configs; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, AssistSkillConfig>();

        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a repeated Id, so the IDs in the list must be unique.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<AssistSkillConfig>();
        _configList.AddRange(_configs.Values);
    }
}
