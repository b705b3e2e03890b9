using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LoginRewardConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LoginRewardConfig> _configs;
    [SerializeField]
    private List<LoginRewardConfig> _configList;

    public LoginRewardConfig GetConfigById(int id)
    {
        LoginRewardConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LoginRewardConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LoginRewardConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LoginRewardConfig>();
        _configList.AddRange(_configs.Values);
    }
}
