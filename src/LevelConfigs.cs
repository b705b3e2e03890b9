/*
 * Indexes LevelConfig rows by Id after Unity loads the list, returns null with a debug-only
 * warning for unknown ids, and rebuilds the list from the dictionary before saving. Its static
 * helpers split a difficult id without touching the table.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LevelConfig> _configs;
    [SerializeField]
    private List<LevelConfig> _configList;

    public LevelConfig GetConfigById(int id)
    {
        LevelConfig config = null;
        _configs.TryGetValue(id, out config);

        if (Global.DEBUG && config == null)
        {
            Debug.LogWarning("Failed to find LevelConfig config for: " + id);
        }

        return config;
    }

    /// <summary>
    /// A difficult id is levelId * 10 + difficulty: level 1203 in Normal (1) gives 12031.
    /// </summary>
    public static int GetLevelIdByDifficultId(int difficultId)
    {
        // Integer division drops the last digit: 12032 gives 1203.
        return difficultId / 10;
    }

    public static LevelDifficulty GetDifficultByDifficultId(int difficultId)
    {
        // Takes the last digit: 12032 % 10 is 2, which is Elite. A digit with no enum member still
        // casts without error.
        return (LevelDifficulty)(difficultId % 10);
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LevelConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LevelConfig>();
        _configList.AddRange(_configs.Values);
    }
}
