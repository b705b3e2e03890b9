using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExamTextConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, ExamTextConfig> _configs;
    [SerializeField]
    private List<ExamTextConfig> _configList;

    public ExamTextConfig GetConfigById(int id)
    {
        ExamTextConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ExamTextConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ExamTextConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ExamTextConfig>();
        _configList.AddRange(_configs.Values);
    }
}
