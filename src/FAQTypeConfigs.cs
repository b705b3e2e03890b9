using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FAQTypeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, FAQTypeConfig> _configs;
    [SerializeField]
    private List<FAQTypeConfig> _configList;

    public FAQTypeConfig GetConfigById(int id)
    {
        FAQTypeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find FAQTypeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, FAQTypeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].TypeID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<FAQTypeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
