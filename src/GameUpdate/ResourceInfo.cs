using System;

namespace GameUpdate
{
    /// <summary>
    /// One line of a resource list: "path version size crc", the path relative to the download URL
    /// and to the persistent data path (its first folder is the package), the crc the CRC-32 of the
    /// file in hex.
    /// </summary>
    public class ResourceInfo : IResource
    {
        private string _resourceName;
        private string _resourceFileName;
        private string _path;
        private string _version;
        private long _size;
        private string _crc;

        public ResourceInfo(string path, string version, long size, string crc)
        {
            _path = path;
            _resourceName = path.Substring(path.LastIndexOf('/') + 1);
            _resourceFileName = ResourceManager.PersistentDataPath + path;
            _version = version;
            _size = size;
            _crc = crc;
        }

        /// <summary>
        /// Null for a line that is not "path version size crc".
        /// </summary>
        public static ResourceInfo Parse(string line)
        {
            string[] parts = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            long size;
            if (parts.Length != 4 || !long.TryParse(parts[2], out size))
            {
                return null;
            }
            return new ResourceInfo(parts[0], parts[1], size, parts[3]);
        }

        public string ResourceName
        {
            get { return _resourceName; }
        }

        public string ResourceFileName
        {
            get { return _resourceFileName; }
        }

        /// <summary>
        /// The path relative to the download URL and the persistent data path.
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// The package folder the file belongs to.
        /// </summary>
        public string Directory
        {
            get { return _path.IndexOf('/') < 0 ? string.Empty : _path.Substring(0, _path.IndexOf('/')); }
        }

        public string Version
        {
            get { return _version; }
        }

        public long Size
        {
            get { return _size; }
        }

        public string CRC
        {
            get { return _crc; }
        }

        public int CompareTo(IResource other)
        {
            return string.CompareOrdinal(ResourceName, other.ResourceName);
        }
    }
}
