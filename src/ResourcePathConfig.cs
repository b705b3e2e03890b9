using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Where each loadable asset lives: its folder under Resources and its asset bundle, by asset
/// name, and the resources that belong to each actor prefab.
/// </summary>
public class ResourcePathConfig : ScriptableObject
{
    [System.Serializable]
    public struct ResourcePath
    {
        public string name;
        public string path;
        public string assetBundleName;
    }

    [System.Serializable]
    public class ActorResourceConfig
    {
        [SerializeField]
        private string _name = string.Empty;
        [SerializeField]
        private string _soundGroupPrefab = string.Empty;
        [SerializeField]
        private List<string> _missileList = new List<string>();
        [SerializeField]
        private List<string> _fxList = new List<string>();
        [SerializeField]
        private List<ActorSharedResource> _sharedResourceList = new List<ActorSharedResource>();

        public string Name
        {
            get { return _name; }
        }

        public string SoundGroupPrefab
        {
            get { return _soundGroupPrefab; }
        }

        public List<string> MissileList
        {
            get { return _missileList; }
        }

        public List<string> FxList
        {
            get { return _fxList; }
        }

        public List<ActorSharedResource> SharedResourceList
        {
            get { return _sharedResourceList; }
        }
    }

    [System.Serializable]
    public class PathConfig : ISerializationCallbackReceiver
    {
        private static readonly ActorResourceConfig _emptyActorResource = new ActorResourceConfig();

        private Dictionary<string, ResourcePath> _paths;
        private Dictionary<string, ActorResourceConfig> _actorResources;
        [SerializeField]
        private List<ResourcePath> _pathList;
        [SerializeField]
        private List<ActorResourceConfig> _actorResourceList;

        /// <summary>
        /// The folder of the named asset, or an empty string when it is not listed.
        /// </summary>
        public string FindPath(string name)
        {
            ResourcePath resourcePath;
            if (_paths.TryGetValue(name, out resourcePath))
            {
                return resourcePath.path;
            }
            return string.Empty;
        }

        /// <summary>
        /// The entry of the named asset; an entry with empty strings when it is not listed.
        /// </summary>
        public ResourcePath GetResourcePath(string name)
        {
            ResourcePath resourcePath;
            if (!_paths.TryGetValue(name, out resourcePath))
            {
                resourcePath.name = string.Empty;
                resourcePath.path = string.Empty;
                resourcePath.assetBundleName = string.Empty;
            }
            return resourcePath;
        }

        /// <summary>
        /// The resources of an actor prefab. An actor that is not listed has none: no sound group
        /// and empty lists.
        /// </summary>
        public ActorResourceConfig GetActorResourceConfig(string actorName)
        {
            ActorResourceConfig config;
            if (_actorResources.TryGetValue(actorName, out config))
            {
                return config;
            }
            return _emptyActorResource;
        }

        public void OnAfterDeserialize()
        {
            _paths = new Dictionary<string, ResourcePath>();
            for (int i = 0; i < _pathList.Count; i++)
            {
                _paths[_pathList[i].name] = _pathList[i];
            }

            _actorResources = new Dictionary<string, ActorResourceConfig>();
            for (int i = 0; i < _actorResourceList.Count; i++)
            {
                _actorResources[_actorResourceList[i].Name] = _actorResourceList[i];
            }
        }

        public void OnBeforeSerialize()
        {
            _pathList = new List<ResourcePath>(_paths.Values);
            _actorResourceList = new List<ActorResourceConfig>(_actorResources.Values);
        }
    }

    [SerializeField]
    private PathConfig _path;

    public PathConfig Path
    {
        get { return _path; }
    }
}
