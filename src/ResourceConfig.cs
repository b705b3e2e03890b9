using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Icon resources of one group (its ResourceType) in one atlas. Enabled instances register in a
/// static list, searched in enable order.
/// </summary>
public class ResourceConfig : MonoBehaviour
{
    /// <summary>
    /// The resource group; the number is the group id (SpaScene loads the face group as 15).
    /// Item frame groups come as plain numbers from GlobalSetting.GetItemFrameResourceType.
    /// </summary>
    public enum ResourceType
    {
        None = 0,
        Icon = 1,
        Item = 2,
        ItemType = 3,
        Title = 4,
        PassiveSkill = 5,
        Infotip = 6,
        Knife = 7,
        SoulSkeletonStage = 8,
        HotSpringRole = 14,
        HotSpringFace = 15,
    }

    [System.Serializable]
    public class Resource
    {
        public int id;
        public string iconSprite;
    }

    [SerializeField]
    private ResourceType _type;

    [SerializeField]
    private UIAtlas _iconAtlas;

    public List<Resource> configList;

    private Dictionary<int, Resource> _resourceDict = new Dictionary<int, Resource>();

    private static List<ResourceConfig> _configs = new List<ResourceConfig>();

    public UIAtlas IconAtlas
    {
        get { return _iconAtlas; }
    }

    void Awake()
    {
        if (configList == null)
        {
            return;
        }
        for (int i = 0; i < configList.Count; ++i)
        {
            Resource resource = configList[i];
            // On a duplicate id the first entry is kept.
            if (!_resourceDict.ContainsKey(resource.id))
            {
                _resourceDict.Add(resource.id, resource);
            }
            else if (Global.DEBUG)
            {
                Debug.LogWarning(string.Format("ResourceConfig {0} already contains id:{1}", _type, resource.id));
            }
        }
    }

    void OnEnable()
    {
        _configs.Add(this);
    }

    void OnDisable()
    {
        _configs.Remove(this);
    }

    public static ResourceConfig GetResourceConfig(int groupId)
    {
        for (int i = 0; i < _configs.Count; ++i)
        {
            if ((int)_configs[i]._type == groupId)
            {
                return _configs[i];
            }
        }
        if (Global.DEBUG) Debug.Log("Failed to find resource config group: " + groupId);
        return null;
    }

    /// <summary>
    /// Searches every config of the group; resourceConfig is the one that holds the resource, or
    /// null when none does.
    /// </summary>
    public static Resource GetResource(ResourceType type, int id, out ResourceConfig resourceConfig)
    {
        resourceConfig = null;
        for (int i = 0; i < _configs.Count; ++i)
        {
            ResourceConfig config = _configs[i];
            if (config._type != type)
            {
                continue;
            }
            Resource resource = null;
            if (config._resourceDict.TryGetValue(id, out resource))
            {
                resourceConfig = config;
                return resource;
            }
        }
        if (Global.DEBUG) Debug.LogWarning(string.Format("Failed to find resource {0} of type {1}", id, type));
        return null;
    }
}
