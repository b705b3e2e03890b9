using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SpecialTrainingSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, SpecialTrainingSetting> _configs;
    [SerializeField]
    private List<SpecialTrainingSetting> _configList;

    public SpecialTrainingSetting GetConfigById(int id)
    {
        SpecialTrainingSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find SpecialTrainingSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, SpecialTrainingSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<SpecialTrainingSetting>();
        _configList.AddRange(_configs.Values);
    }
}
