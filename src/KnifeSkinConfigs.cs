/*
 * Holds KnifeSkinConfig rows in Unity's serialized list and, after load, in a dictionary keyed by
 * Id. KnifeMgr.GetKnifeSkinConfig queries that dictionary through GetConfigById; a miss yields
 * null plus a debug-only warning. OnBeforeSerialize rewrites the list from the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KnifeSkinConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, KnifeSkinConfig> _configs;
    [SerializeField]
    private List<KnifeSkinConfig> _configList;

    public KnifeSkinConfig GetConfigById(int id)
    {
        KnifeSkinConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find KnifeSkinConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, KnifeSkinConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A duplicate Id makes Add throw.
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<KnifeSkinConfig>();
        _configList.AddRange(_configs.Values);
    }
}
