// Stand-in for the game's servers on 127.0.0.1: the HTTP side (server list, announcement, channel
// login check, last-server cache, log sink) and the TCP game server (frames of a 4-byte big-endian
// length, a 4-byte big-endian message id and the message as UTF-8 JSON, as UnityNetWork sends them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;

namespace GameServer
{
    public partial class Server
    {
        public const string SEED_FILE = "GameServerSeed.json";

        private readonly World _world;
        private readonly List<Message> _received = new List<Message>();
        private readonly List<string> _logRecords = new List<string>();
        private readonly List<Session> _sessions = new List<Session>();
        private HttpListener _http;
        private TcpListener _tcp;
        private int _httpPort;
        private int _tcpPort;
        private volatile bool _running;

        /// <summary>Seeds the state from GameServerSeed.json beside the program.</summary>
        public Server() : this(Path.Combine(AppContext.BaseDirectory, SEED_FILE))
        {
        }

        public Server(string seedFile)
        {
            _world = new World(JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedFile)));
        }

        public World World
        {
            get { return _world; }
        }

        public int TcpPort
        {
            get { return _tcpPort; }
        }

        /// <summary>http://127.0.0.1:port/ : the server list and announcement base (ServerList.txt, announcement.txt).</summary>
        public string BaseUrl
        {
            get { return "http://127.0.0.1:" + _httpPort + "/"; }
        }

        /// <summary>The channel login check (LoginManager.loginServerURL).</summary>
        public string LoginUrl
        {
            get { return BaseUrl + "login"; }
        }

        /// <summary>The last-server cache (LoginManager.lastServerCacheURL).</summary>
        public string LastServerUrl
        {
            get { return BaseUrl + "lastserver"; }
        }

        /// <summary>The log sink (HttpLogMgr.url).</summary>
        public string LogUrl
        {
            get { return BaseUrl + "log"; }
        }

        /// <summary>The requests received so far, in order.</summary>
        public List<Message> Received
        {
            get
            {
                lock (_received)
                {
                    return new List<Message>(_received);
                }
            }
        }

        /// <summary>The log records posted to the log sink so far (JSON texts).</summary>
        public List<string> LogRecords
        {
            get
            {
                lock (_logRecords)
                {
                    return new List<string>(_logRecords);
                }
            }
        }

        /// <summary>Starts on free loopback ports.</summary>
        public void Start()
        {
            Start(0, 0);
        }

        /// <summary>Starts on the given ports; 0 picks a free one.</summary>
        public void Start(int httpPort, int tcpPort)
        {
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            _tcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;

            _httpPort = httpPort != 0 ? httpPort : FreePort();
            _http = new HttpListener();
            _http.Prefixes.Add(BaseUrl);
            _http.Start();

            _running = true;
            StartThread("GameServer.Tcp", AcceptLoop);
            StartThread("GameServer.Http", HttpLoop);
        }

        public void Stop()
        {
            _running = false;
            if (_http != null)
            {
                _http.Close();
                _http = null;
            }
            if (_tcp != null)
            {
                _tcp.Stop();
                _tcp = null;
            }
            lock (_sessions)
            {
                foreach (Session session in _sessions.ToArray())
                {
                    session.Close();
                }
                _sessions.Clear();
            }
        }

        #region HTTP

        private void HttpLoop()
        {
            HttpListener http = _http;
            while (_running)
            {
                HttpListenerContext context;
                try
                {
                    context = http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(delegate(object state) { Serve(context); });
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            int status = 200;
            string reply;
            switch (path)
            {
                case "ServerList.txt":
                    reply = _world.GetServerList(_tcpPort);
                    break;
                case "announcement.txt":
                    reply = _world.GetAnnouncement();
                    break;
                case "login":
                    reply = _world.CheckPlatformLogin(HttpUtility.ParseQueryString(body));
                    break;
                case "lastserver":
                    reply = _world.GetLastServers(HttpUtility.ParseQueryString(body));
                    break;
                case "log":
                    lock (_logRecords)
                    {
                        _logRecords.Add(body);
                    }
                    reply = string.Empty;
                    break;
                case var update when update.StartsWith("update/"):
                    ServeUpdate(context, update.Substring(7));
                    return;
                default:
                    Console.WriteLine("[GameServer] unknown HTTP path " + path);
                    status = 404;
                    reply = string.Empty;
                    break;
            }
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] HTTP reply failed: " + e.Message);
            }
        }

        #endregion

        #region TCP

        private void AcceptLoop()
        {
            TcpListener tcp = _tcp;
            while (_running)
            {
                TcpClient client;
                try
                {
                    client = tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(client);
                lock (_sessions)
                {
                    _sessions.Add(session);
                }
                StartThread("GameServer.Session", delegate() { ReadLoop(session); });
            }
        }

        private void ReadLoop(Session session)
        {
            try
            {
                while (true)
                {
                    int id;
                    string json;
                    if (!session.ReadFrame(out id, out json))
                    {
                        break;
                    }
                    Type type = MessageIdTable.GetMessageType(id);
                    if (type == null)
                    {
                        Console.WriteLine("[GameServer] unknown message id " + id + " " + MessageIdTable.GetName(id));
                        continue;
                    }
                    Message msg = (Message)JsonConvert.DeserializeObject(json, type);
                    lock (_received)
                    {
                        _received.Add(msg);
                    }
                    _world.Handle(session, msg);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("[GameServer] session ended: " + e.Message);
            }
            session.Close();
            _world.OnSessionClosed(session);
            lock (_sessions)
            {
                _sessions.Remove(session);
            }
        }

        #endregion

        private static void StartThread(string name, ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Name = name;
            thread.Start();
        }

        private static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
