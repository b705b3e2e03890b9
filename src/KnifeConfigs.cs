/*
 * Indexes KnifeConfig rows by Id once Unity has deserialized them. KnifeMgr.GetknifeConfig reads
 * through GetConfigById, which returns null for an unknown id and warns only in debug builds.
 * Saving writes the dictionary's values back to the list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KnifeConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, KnifeConfig> _configs;
    [SerializeField]
    private List<KnifeConfig> _configList;

    public KnifeConfig GetConfigById(int id)
    {
        KnifeConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find KnifeConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, KnifeConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Add throws on a duplicate Id.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<KnifeConfig>();
        _configList.AddRange(_configs.Values);
    }
}
