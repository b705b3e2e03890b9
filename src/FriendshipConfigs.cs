/*
 * Friendship rows looked up by id. Unity fills the list, and OnAfterDeserialize builds from it the
 * dictionary that GetConfigById reads.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FriendshipConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, FriendshipConfig> _configs;
    [SerializeField]
    private List<FriendshipConfig> _configList;

    public FriendshipConfig GetConfigById(int id)
    {
        FriendshipConfig config = null;
        _configs.TryGetValue(id, out config);

        // An unknown id returns null; the warning is logged only when Global.DEBUG is set.
        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find FriendshipConfig config for: " + id);
        }

        return config;
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, FriendshipConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            // Dictionary.Add throws on a repeated FriendshipID, so the ids in the list must be
            // unique.
            _configs.Add(_configList[i].FriendshipID, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        // The list is rebuilt from the dictionary's values before Unity writes it.
        _configList = new List<FriendshipConfig>();
        _configList.AddRange(_configs.Values);
    }
}
