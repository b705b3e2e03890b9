using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SignInSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SignInSetting> _configs;
    [SerializeField]
    private List<SignInSetting> _configList;

    public SignInSetting GetConfigById(int id)
    {
        SignInSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SignInSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SignInSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SignInSetting>();
        _configList.AddRange(_configs.Values);
    }
}
