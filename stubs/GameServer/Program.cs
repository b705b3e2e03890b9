// Stand-in game server as a console program: dotnet run --project stubs/GameServer [httpPort] [tcpPort] [updateFolder]
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int httpPort = args.Length > 0 ? int.Parse(args[0]) : 0;
            int tcpPort = args.Length > 1 ? int.Parse(args[1]) : 0;
            Server server = new Server();
            if (args.Length > 2)
            {
                server.UpdateFolder = args[2];
            }
            server.Start(httpPort, tcpPort);
            Console.WriteLine("GameServer HTTP " + server.BaseUrl + " TCP 127.0.0.1:" + server.TcpPort);
            Console.WriteLine("Server list " + server.BaseUrl + "ServerList.txt, login " + server.LoginUrl
                + ", last server " + server.LastServerUrl + ", log " + server.LogUrl + ", game version " + server.UpdateVersionUrl
                + " (files from " + server.UpdateFolder + "). Ctrl+C stops.");

            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
            {
                e.Cancel = true;
                stop.Set();
            };
            stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
