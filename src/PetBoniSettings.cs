/*
 * Finds PetBoniSetting rows by ConfigID and returns null, with a warning in debug builds, when
 * none matches. Unity fills _configList, and OnAfterDeserialize rebuilds the _configs dictionary
 * from it, so a duplicate ConfigID makes Dictionary.Add throw. OnBeforeSerialize writes the
 * dictionary values back to the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PetBoniSettings : ISerializationCallbackReceiver
{
    private Dictionary<int, PetBoniSetting> _configs;
    [SerializeField]
    private List<PetBoniSetting> _configList;

    public PetBoniSetting GetConfigById(int id)
    {
        PetBoniSetting config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find PetBoniSetting config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, PetBoniSetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].ConfigID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<PetBoniSetting>();
        _configList.AddRange(_configs.Values);
    }
}
