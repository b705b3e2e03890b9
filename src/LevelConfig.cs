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
}
