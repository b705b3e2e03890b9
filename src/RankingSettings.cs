using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RankingSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, RankingSetting> _configs;
    [SerializeField]
    private List<RankingSetting> _configList;

    public RankingSetting GetConfigById(int id)
    {
        RankingSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find RankingSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, RankingSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<RankingSetting>();
        _configList.AddRange(_configs.Values);
    }
}
