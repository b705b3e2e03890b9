using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps, across runs, the player that logged in last and the highest-level player of this
/// device, in the cache file Cache/GameLogCache.
/// </summary>
public class GameLogCacheManager : Singleton<GameLogCacheManager>
{
    private const string CACHE_FILE = "Cache/GameLogCache";

    private class PlayerLog
    {
        public string name;
        public int level;
        public int serverId;
    }

    private class GameLog
    {
        public PlayerLog lastLoginPlayer;
        public PlayerLog maxLevelPlayer;
    }

    private GameLog _gameLog = new GameLog();

    protected override void Awake()
    {
        base.Awake();
        string text = ResourceManager.LoadTextFile(CACHE_FILE, ".txt");
        if (!string.IsNullOrEmpty(text))
        {
            try
            {
                _gameLog = JsonConvert.DeserializeObject<GameLog>(text);
            }
            catch (JsonException e)
            {
                Debug.LogWarning("Failed to read game log cache: " + e.Message);
            }
        }
        if (_gameLog == null)
        {
            _gameLog = new GameLog();
        }
    }

    public void UpdateLastLoginPlayer(string name, int level, int serverId)
    {
        _gameLog.lastLoginPlayer = CreatePlayerLog(name, level, serverId);
        Save();
    }

    /// <summary>
    /// Replaces the kept player only when the level is higher.
    /// </summary>
    public void UpdateMaxLevelPlayer(string name, int level, int serverId)
    {
        if (_gameLog.maxLevelPlayer != null && level <= _gameLog.maxLevelPlayer.level)
        {
            return;
        }
        _gameLog.maxLevelPlayer = CreatePlayerLog(name, level, serverId);
        Save();
    }

    /// <summary>
    /// The highest player level seen on this device, 0 before any.
    /// </summary>
    public int GetPlayerMaxLevel()
    {
        if (_gameLog.maxLevelPlayer == null)
        {
            return 0;
        }
        return _gameLog.maxLevelPlayer.level;
    }

    private static PlayerLog CreatePlayerLog(string name, int level, int serverId)
    {
        PlayerLog log = new PlayerLog();
        log.name = name;
        log.level = level;
        log.serverId = serverId;
        return log;
    }

    private void Save()
    {
        ResourceManager.SaveTextFile(CACHE_FILE, JsonConvert.SerializeObject(_gameLog), ".txt");
    }
}
