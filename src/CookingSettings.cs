using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CookingSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, CookingSetting> _configs;
    [SerializeField]
    private List<CookingSetting> _configList;

    public CookingSetting GetConfigById(int id)
    {
        CookingSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find CookingSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, CookingSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<CookingSetting>();
        _configList.AddRange(_configs.Values);
    }
}
