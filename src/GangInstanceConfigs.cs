/*
 * Holds the gang instance rows that Unity serializes as a list and finds them by id through a
 * dictionary. OnAfterDeserialize builds the dictionary from the list, and OnBeforeSerialize writes
 * the dictionary back into the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GangInstanceConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, GangInstanceConfig> _configs;
    [SerializeField]
    private List<GangInstanceConfig> _configList;

    public GangInstanceConfig GetConfigById(int id)
    {
        GangInstanceConfig config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null; the warning is logged only when Global.DEBUG is set.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find GangInstanceConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, GangInstanceConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated key, so every row needs a distinct Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<GangInstanceConfig>();
        _configList.AddRange(_configs.Values);
    }
}
