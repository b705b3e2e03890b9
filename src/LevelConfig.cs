using UnityEngine;

[System.Serializable]
public class LevelConfig
{
    [SerializeField]
    private int _id;
    [SerializeField]
    private int _serial;
    [SerializeField]
    private int _levelName;
    [SerializeField]
    private string _sceneName;
    [SerializeField]
    private int[] _playerSceneSkills;
    [SerializeField]
    private int[] _enemySceneSkills;

    public int Id
    {
        get { return _id; }
    }

    public int Serial
    {
        get { return _serial; }
    }

    public int LevelName
    {
        get { return _levelName; }
    }

    public string SceneName
    {
        get { return _sceneName; }
    }

    /// <summary>
    /// Scene skills the level gives the player's side, at level 1.
    /// </summary>
    public int[] PlayerSceneSkills
    {
        get { return _playerSceneSkills; }
    }

    /// <summary>
    /// Scene skills the level gives the enemy's side, at level 1.
    /// </summary>
    public int[] EnemySceneSkills
    {
        get { return _enemySceneSkills; }
    }
}
