using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoulAbilitySettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SoulAbilitySetting> _configs;
    [SerializeField]
    private List<SoulAbilitySetting> _configList;

    public SoulAbilitySetting GetConfigById(int id)
    {
        SoulAbilitySetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SoulAbilitySetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SoulAbilitySetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SoulAbilitySetting>();
        _configList.AddRange(_configs.Values);
    }
}
