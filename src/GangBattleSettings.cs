using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangBattleSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, GangBattleSetting> _configs;
    [SerializeField]
    private List<GangBattleSetting> _configList;

    public GangBattleSetting GetConfigById(int id)
    {
        GangBattleSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangBattleSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangBattleSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangBattleSetting>();
        _configList.AddRange(_configs.Values);
    }
}
