using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkeletonRighteousnessConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, SkeletonRighteousnessConfig> _configs;
    [SerializeField]
    private List<SkeletonRighteousnessConfig> _configList;

    public SkeletonRighteousnessConfig GetConfigById(int id)
    {
        SkeletonRighteousnessConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SkeletonRighteousnessConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SkeletonRighteousnessConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SkeletonRighteousnessConfig>();
        _configList.AddRange(_configs.Values);
    }
}
