/*
 * Keeps a shared static registry of live config components, each mapping integer ids to actor
 * prefab names for one ResourceType. A component joins the registry when Unity deserializes or
 * enables it and leaves when it is disabled or destroyed. GetResource picks the first registered
 * component whose type matches and asks its GetConfig for the id. Any miss logs a warning in debug
 * builds and returns a default Config, with id 0 and a null actorPrefab.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ActorSpecialConfig : MonoBehaviour, ISerializationCallbackReceiver
{
    public enum ResourceType
    {
        Escor,
        Knife,
        pig,   IchigoTrialBall,
        title,
    }

    [System.Serializable]
    public struct Config
    {
        public int id;           public string actorPrefab;
        public Config(int id, string actorPrefab)
        {
            this.id = id;
            this.actorPrefab = actorPrefab;
        }
    }

    public ResourceType type;
    public Config[] configList;

    private static List<ActorSpecialConfig> _configList = new List<ActorSpecialConfig>();
    public static List<ActorSpecialConfig> ConfigList { get { return _configList; } }

    /// <summary>
    /// Only the first registered component of the matching type is searched, so if two share a type
    /// and the id exists only in the second, the default Config comes back.
    /// </summary>
    public static Config GetResource(ResourceType type, int resourceId)
    {
        for(int i = 0; i < _configList.Count; i++)
        {
            ActorSpecialConfig config = _configList[i];
            if (config.type == type)
            {
                return config.GetConfig(resourceId);
            }
        }

        if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find ActorSpecialConfig type:{0}", type));
        return new Config();
    }

    public Config GetConfig(int id)
    {
        for (int i = 0; i < configList.Length; i++)
        {
            Config c = configList[i];
            if (c.id == id) return c;
        }

        if (Global.DEBUG) Debug.LogWarning(string.Format("Can't find ActorSpecialConfig type:{0}, id:{1}", type, id));
        // Callers cannot tell this default from a real entry with id 0, except by its null
        // actorPrefab.
        return new Config();
    }

    /// <summary>
    /// Registers on deserialization, which can run off the main thread and before OnEnable;
    /// the Contains checks here and in OnEnable keep each config to one entry.
    /// </summary>
    public void OnAfterDeserialize()
    {
        if (!_configList.Contains(this))
            ActorSpecialConfig._configList.Add(this);
    }

    public void OnBeforeSerialize()
    {
        
    }

    private void OnDestroy()
    {
        _configList.Remove(this);
    }

    private void OnEnable()
    {
        if(!_configList.Contains(this))
            _configList.Add(this);
    }

    private void OnDisable()
    {
        _configList.Remove(this);
    }
}
