using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IchigoTrialSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, IchigoTrialSetting> _configs;
    [SerializeField]
    private List<IchigoTrialSetting> _configList;

    public IchigoTrialSetting GetConfigById(int id)
    {
        IchigoTrialSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find IchigoTrialSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, IchigoTrialSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<IchigoTrialSetting>();
        _configList.AddRange(_configs.Values);
    }
}
