/*
 * Same list-to-dictionary pattern, keyed by CommodityTypeID. Unity stores _configList;
 * OnAfterDeserialize fills _configs for GetConfigById, and OnBeforeSerialize writes the
 * dictionary's values back into a new list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RechargeCommoditySettings : ISerializationCallbackReceiver
{
    private Dictionary<int, RechargeCommoditySetting> _configs;
    [SerializeField]
    private List<RechargeCommoditySetting> _configList;

    public RechargeCommoditySetting GetConfigById(int id)
    {
        RechargeCommoditySetting config = null;
        // A missing id returns null; only a debug build logs it.
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find RechargeCommoditySetting config for: " + id);
        }

        return config;
    }

    public List<RechargeCommoditySetting> ConfigList
    {
        get { return _configList; }
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, RechargeCommoditySetting>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated CommodityTypeID makes Dictionary.Add throw ArgumentException during
            // deserialization.
            _configs.Add(_configList[i].CommodityTypeID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<RechargeCommoditySetting>();
        // A fresh list is built each time, so the serialized order is the dictionary's enumeration
        // order.
        _configList.AddRange(_configs.Values);
    }
}
