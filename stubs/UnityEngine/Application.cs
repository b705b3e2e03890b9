// Stand-in for UnityEngine.Application: data paths under a folder the host sets, a desktop
// platform, Quit ends the frame loop, log messages go to the console.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16
    }

    public static class Application
    {
        /// <summary>Folder that holds persistentDataPath and temporaryCachePath; the host sets it.</summary>
        public static string DataRoot = Path.Combine(Path.GetTempPath(), "game-data");

        public static string persistentDataPath
        {
            get { return Folder("persistent"); }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>A desktop on a network answers as on a local area network, as in Unity.</summary>
        public static NetworkReachability internetReachability
        {
            get
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable()
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>The URLs the game asked to open (a browser or store on a device), in order.</summary>
        public static readonly System.Collections.Generic.List<string> OpenedUrls = new System.Collections.Generic.List<string>();

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            Engine.QuitRequested = true;
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        /// <summary>Each log message as it is written, as in Unity (the tests watch it for exceptions).</summary>
        public static event LogCallback logMessageReceived;

        internal static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Log)
            {
                Console.WriteLine(text);
            }
            else
            {
                Console.WriteLine("[" + type + "] " + text);
            }
            LogCallback handler = logMessageReceived;
            if (handler != null)
            {
                Exception e = message as Exception;
                handler(e != null ? e.GetType().Name + ": " + e.Message : text, e != null ? e.StackTrace : string.Empty, type);
            }
        }
    }
}
