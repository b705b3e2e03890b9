/*
 * Friendship level rows by ID. Deserialization fills the dictionary that FindConfigById reads, the
 * same way FriendshipConfigs does.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FriendshipLevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, FriendshipLevelConfig> _configs;
    [SerializeField]
    private List<FriendshipLevelConfig> _configList;

    public FriendshipLevelConfig FindConfigById(int id)
    {
        FriendshipLevelConfig config = null;
        // An unknown id returns null without logging; FriendShip then adds no attributes.
        _configs.TryGetValue(id, out config);
        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, FriendshipLevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // A repeated ID makes Add throw during deserialization.
            _configs.Add(_configList[i].ID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<FriendshipLevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
