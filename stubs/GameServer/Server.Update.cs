// Stand-in for the game's update server, on the same HTTP listener under "update/": the game
// version (POST update/version, answered {code, data}) and the files to download, both from a
// folder (UpdateFolder): version.txt holds the version's JSON (AppVersion, ResourceVersion,
// NewAppUrl, IsTest; ResourceUrl defaults to this server's update/), the package folders hold the
// files, and resources_<ResourceVersion>.txt lists them ("path version size crc" a line); a folder
// without that list gets one made from the files in it.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public partial class Server
    {
        /// <summary>The folder the update server serves; by default the Update folder beside the program.</summary>
        public string UpdateFolder = Path.Combine(AppContext.BaseDirectory, "Update");

        /// <summary>The game version request (LhslGameUpdate's gameVersionURL).</summary>
        public string UpdateVersionUrl
        {
            get { return BaseUrl + "update/version"; }
        }

        private void ServeUpdate(HttpListenerContext context, string file)
        {
            string folder = Path.GetFullPath(UpdateFolder);
            string versionFile = Path.Combine(folder, "version.txt");
            JObject version = new JObject();
            try
            {
                version = JObject.Parse(File.ReadAllText(versionFile));
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] no version in " + versionFile + ": " + e.Message);
            }
            string listFile = "resources_" + (string)version["ResourceVersion"] + ".txt";
            string path = Path.GetFullPath(Path.Combine(folder, file));
            byte[] data = null;
            if (file == "version" && version.Count > 0)
            {
                if (string.IsNullOrEmpty((string)version["ResourceUrl"]))
                {
                    version["ResourceUrl"] = BaseUrl + "update/";
                }
                JObject reply = new JObject();
                reply["code"] = 0;
                reply["data"] = version;
                data = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            }
            else if (path.StartsWith(folder + Path.DirectorySeparatorChar) && File.Exists(path))
            {
                data = File.ReadAllBytes(path);
            }
            else if (file == listFile)
            {
                data = Encoding.UTF8.GetBytes(MakeResourceList(folder, (string)version["ResourceVersion"]));
            }
            try
            {
                context.Response.StatusCode = data == null ? 404 : 200;
                data = data ?? new byte[0];
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] HTTP reply failed: " + e.Message);
            }
        }

        /// <summary>"path version size crc" for each file in the folder's sub-folders.</summary>
        private static string MakeResourceList(string folder, string resourceVersion)
        {
            StringBuilder list = new StringBuilder();
            foreach (string directory in Directory.GetDirectories(folder))
            {
                foreach (string file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                {
                    using (FileStream stream = File.OpenRead(file))
                    {
                        uint crc = (uint)new Ionic.Crc.CRC32().GetCrc32(stream);
                        list.AppendFormat("{0} {1} {2} {3:x8}\n", Path.GetRelativePath(folder, file).Replace('\\', '/'),
                            resourceVersion, stream.Length, crc);
                    }
                }
            }
            return list.ToString();
        }
    }
}
