/*
 * Holds the mood rows that Unity serializes as a list and finds them by id through a dictionary
 * built after deserialization. A null result carries meaning: GirlEntity treats a missing level+1
 * row as past the maximum dating level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GirlMoodConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GirlMoodConfig> _configs;
    [SerializeField]
    private List<GirlMoodConfig> _configList;

    public GirlMoodConfig GetConfigById(int id)
    {
        GirlMoodConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GirlMoodConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GirlMoodConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GirlMoodConfig>();
        _configList.AddRange(_configs.Values);
    }
}
