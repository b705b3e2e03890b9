using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialStoreSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SpecialStoreSetting> _configs;
    [SerializeField]
    private List<SpecialStoreSetting> _configList;

    public SpecialStoreSetting GetConfigById(int id)
    {
        SpecialStoreSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpecialStoreSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpecialStoreSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SpecialStoreSetting>();
        _configList.AddRange(_configs.Values);
    }
}
