/*
 * Exam rows serialized as a list and rebuilt after loading into a dictionary keyed by ConfigID for
 * lookup.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExamSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, ExamSetting> _configs;
    [SerializeField]
    private List<ExamSetting> _configList;

    public ExamSetting GetConfigById(int id)
    {
        ExamSetting config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null; the warning is logged only when Global.DEBUG is set.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find ExamSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, ExamSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated ConfigID, so the serialized list must hold
            // unique ids.
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<ExamSetting>();
        _configList.AddRange(_configs.Values);
    }
}
