using System.Collections.Generic;

namespace GameUpdate
{
    /// <summary>
    /// The resource files that the hot update placed beside the game: a resource name maps to its
    /// file and its version info. Without an update there are none.
    /// </summary>
    public class ResourceManagerImpl : Singleton<ResourceManagerImpl>
    {
        private Dictionary<string, IResource> _resourceDict = new Dictionary<string, IResource>();

        /// <summary>
        /// Records an updated file: the resource name now resolves to that file outside the package.
        /// </summary>
        public void AddExternalResourceFileName(string directory, string resourceName, string resourceFileName, IResource resource)
        {
            _resourceDict[resourceName] = resource;
        }

        /// <summary>
        /// The updated file of a resource, or the resource name itself when it was not updated.
        /// </summary>
        public string GetResourceFileName(string resourceName)
        {
            IResource resource;
            if (_resourceDict.TryGetValue(resourceName, out resource))
            {
                return resource.ResourceFileName;
            }
            return resourceName;
        }

        /// <summary>
        /// Null when the resource was not updated.
        /// </summary>
        public IResource GetResourceFileInfo(string resourceName)
        {
            IResource resource;
            _resourceDict.TryGetValue(resourceName, out resource);
            return resource;
        }
    }
}
