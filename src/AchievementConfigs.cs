/*
 * Holds achievement configs for lookup by Id. Unity serializes only the list, and the two
 * callbacks convert between the list and the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AchievementConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, AchievementConfig> _configs;
    [SerializeField]
    private List<AchievementConfig> _configList;

    public AchievementConfig GetConfigById(int id)
    {
        AchievementConfig config = null;
        // An unknown id leaves config null, and null is returned. The warning is logged only when
        // Global.DEBUG is set.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find AchievementConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, AchievementConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws if two configs in the list share an Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<AchievementConfig>();
        _configList.AddRange(_configs.Values);
    }
}
