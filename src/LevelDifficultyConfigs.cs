/*
 * Builds a dictionary of LevelDifficultyConfig rows keyed by Id after Unity loads them, and writes
 * its values back to the list before saving. Lookups by difficulty id need no table.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelDifficultyConfigs : ISerializationCallbackReceiver
{
    private Dictionary<int, LevelDifficultyConfig> _configs;
    [SerializeField]
    private List<LevelDifficultyConfig> _configList;

    /// <summary>
    /// The difficulty of a difficulty id (level id * 10 + difficulty).
    /// </summary>
    public static LevelDifficulty GetLevelDifficulty(int difficultId)
    {
        // Pure arithmetic through LevelConfigs, so it works before load: 12031 gives Normal.
        return LevelConfigs.GetDifficultByDifficultId(difficultId);
    }

    public void OnAfterDeserialize()
    {
        _configs = new Dictionary<int, LevelDifficultyConfig>();
        for (int i = 0; i < _configList.Count; i++)
        {
            _configs.Add(_configList[i].Id, _configList[i]);
        }
    }

    public void OnBeforeSerialize()
    {
        _configList = new List<LevelDifficultyConfig>();
        _configList.AddRange(_configs.Values);
    }
}
