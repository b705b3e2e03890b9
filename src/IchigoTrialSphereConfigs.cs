using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IchigoTrialSphereConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, IchigoTrialSphereConfig> _configs;
    [SerializeField]
    private List<IchigoTrialSphereConfig> _configList;

    public IchigoTrialSphereConfig GetConfigById(int id)
    {
        IchigoTrialSphereConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find IchigoTrialSphereConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, IchigoTrialSphereConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<IchigoTrialSphereConfig>();
        _configList.AddRange(_configs.Values);
    }
}
