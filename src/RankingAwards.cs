using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RankingAwards : ISerializationCallbackReceiver
{
    private Dictionary<int, RankingAward> _configs;
    [SerializeField]
    private List<RankingAward> _configList;

    public RankingAward GetConfigById(int id)
    {
        RankingAward config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find RankingAward config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, RankingAward>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<RankingAward>();
        _configList.AddRange(_configs.Values);
    }
}
