/*
 * Holds a serialized scene entry with an id and its level ids. GetFirstLevel looks up the first
 * listed level id in the level table and throws when the array is empty.
 */
using UnityEngine;

[System.Serializable]
public class SceneConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int[] _levels;

    public int Id
    {
        get { return _id; }
    }

    public LevelConfig GetFirstLevel()
    {
        return Singleton<ConfigManager>.Instance.Level.GetConfigById(_levels[0]);
    }
}
