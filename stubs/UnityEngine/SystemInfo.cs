// Stand-in for UnityEngine.SystemInfo: the facts of the machine the game runs on.
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return Environment.MachineName; }
        }

        /// <summary>A hash of the machine name: stable for one machine, as on a device.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        /// <summary>Memory in megabytes.</summary>
        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); }
        }
    }
}
