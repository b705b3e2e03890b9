/*
 * Lets destiny fight rows be looked up by Id. Unity fills _configList, and OnAfterDeserialize then
 * indexes it into _configs. GetConfigById needs that index to have been built first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DestinyFightConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, DestinyFightConfig> _configs;
    [SerializeField]
    private List<DestinyFightConfig> _configList;

    public DestinyFightConfig GetConfigById(int id)
    {
        DestinyFightConfig config = null;
        // A missing id leaves config null, and the caller gets null back.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find DestinyFightConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, DestinyFightConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a second row with the same Id, so ids must be unique in the
            // list.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<DestinyFightConfig>();
        _configList.AddRange(_configs.Values);
    }
}
