/*
 * Holds the sign-in config rows. Unity serializes only the list, and OnAfterDeserialize rebuilds
 * from it the id dictionary that GetConfigById reads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SignInConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SignInConfig> _configs;
    [SerializeField]
    private List<SignInConfig> _configList;

    public SignInConfig GetConfigById(int id)
    {
        SignInConfig config = null;
        _configs.TryGetValue(id, out config);

        // A missing id returns null; the warning is logged only in debug builds.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SignInConfig config for: " + id);
        }

        return config;
    }

    public List<SignInConfig> ConfigList
    {
        get { return _configList; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SignInConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A duplicate Id in the list makes Add throw during loading.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SignInConfig>();
        _configList.AddRange(_configs.Values);
    }
}
