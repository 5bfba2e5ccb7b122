// Stand-in of the game's servers: the uLink game server (players, rooms, chat, fighters, gadgets) on a
// TCP port and the web side (version number, code redeeming) on an HTTP port, both on 127.0.0.1 only.
// It answers from its own state; settings come from server-settings.json beside it and the command line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Settings
    {
        public int gamePort = 7100;
        public int webPort = 7101;
        /// <summary>Game version the clients must log in with (ConfiguracaoBase.gameVersion).</summary>
        public string gameVersion = "1.0";
        /// <summary>Number the version URL answers (DownloadInfos.currentVersion).</summary>
        public int webVersion = 1;
        /// <summary>When set, the version URL answers this package ID instead (the store redirect).</summary>
        public string redirectPackage = string.Empty;
        public int coinRate = 1;
        public int maxPlayers = 20;
        public string codesFile = "codes.json";
        public float gadgetInterval = 10;
        /// <summary>-1: each gadget gets a random kind (0 life, 1 transformation, 2 energy, 3 double reward).</summary>
        public int gadgetId = -1;
        public int clientViewID = 1;
        public int chatViewID = 2;
        public int roomViewID = 3;
        public string fighterPrefab = "Player";
        public string fighterProxyPrefab = "PlayerProxy";
        public string gadgetPrefab = "Gadget";
        public float spawnX = -4.61f;
        public float spawnY = 9f;

        public static Settings Load(string[] args)
        {
            string dir = AppContext.BaseDirectory;
            string file = Path.Combine(dir, "server-settings.json");
            for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--settings") file = args[i + 1];
            Settings s = File.Exists(file) ? JsonConvert.DeserializeObject<Settings>(File.ReadAllText(file)) : new Settings();
            JObject overrides = JObject.FromObject(s);
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string key = args[i].TrimStart('-');
                if (key != "settings") overrides[key] = JToken.FromObject(args[i + 1]);
            }
            s = overrides.ToObject<Settings>();
            if (!Path.IsPathRooted(s.codesFile)) s.codesFile = Path.Combine(dir, s.codesFile);
            return s;
        }
    }

    class Client
    {
        public int id;
        public string name = string.Empty;
        public StreamWriter writer;
        public TcpClient tcp;
        public Room room;
        public bool inArena;
        public int colorID;
        public string team = "noTeam";
        public int fighterView;
    }

    class Room
    {
        public int groupID;
        public string name, password, gameMode;
        public int map, maxPlayers, scoreA, scoreB;
        public bool canFly, gadgets;
        public List<Client> players = new List<Client>();
        public float nextGadget;
    }

    class View
    {
        public int id, owner;
        public Room room;
        public string ownerPrefab, proxyPrefab;
        public JArray data;
        public JObject pos;
        public bool gadget;
    }

    public class Server
    {
        readonly Settings settings;
        readonly object gate = new object();
        readonly Dictionary<int, Client> clients = new Dictionary<int, Client>();
        readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        readonly Dictionary<int, View> views = new Dictionary<int, View>();
        readonly HashSet<string> usedCodes = new HashSet<string>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Random random = new Random();
        TcpListener listener;
        HttpListener web;
        int nextClient = 1, nextRoom = 1, nextView = 100;
        volatile bool running = true;

        public Server(Settings settings) { this.settings = settings; }

        double Now { get { return clock.Elapsed.TotalSeconds; } }

        public static void Main(string[] args)
        {
            Server server = new Server(Settings.Load(args));
            server.Start();
            Console.WriteLine("Server ready: game port " + server.settings.gamePort + ", web port " + server.settings.webPort);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, settings.gamePort);
            listener.Start();
            web = new HttpListener();
            web.Prefixes.Add("http://127.0.0.1:" + settings.webPort + "/");
            web.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            new Thread(WebLoop) { IsBackground = true }.Start();
            new Thread(GadgetLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            running = false;
            try { listener.Stop(); } catch (Exception) { }
            try { web.Close(); } catch (Exception) { }
            lock (gate) foreach (Client c in clients.Values.ToList()) c.tcp.Close();
        }

        // ------------------------------------------------------------ game connections
        void AcceptLoop()
        {
            while (running)
            {
                TcpClient tcp;
                try { tcp = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient tcp)
        {
            NetworkStream stream = tcp.GetStream();
            Client client = new Client { tcp = tcp, writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" } };
            StreamReader reader = new StreamReader(stream, Encoding.UTF8);
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject m = JObject.Parse(line);
                    lock (gate)
                    {
                        if ((string)m["t"] == "connect")
                        {
                            if (!Connect(client, m)) break;
                        }
                        else if (client.id != 0) Handle(client, m);
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is ObjectDisposedException) { }
            lock (gate) Leave(client);
            tcp.Close();
        }

        bool Connect(Client client, JObject m)
        {
            if (clients.Count >= settings.maxPlayers)
            {
                Send(client, new JObject { ["t"] = "refused", ["error"] = "TooManyConnectedPlayers" });
                return false;
            }
            JArray login = (JArray)m["loginData"];
            client.id = nextClient++;
            client.name = login.Count > 1 ? (string)login[1] : string.Empty;
            clients[client.id] = client;
            Send(client, new JObject { ["t"] = "accepted", ["player"] = client.id, ["time"] = Now });
            if (login.Count == 0 || (string)login[0] != settings.gameVersion) Rpc(client, settings.clientViewID, "FailedVersion");
            else Rpc(client, settings.clientViewID, "ConectadoComSucesso", settings.coinRate);
            return true;
        }

        void Leave(Client client)
        {
            if (client.id == 0 || !clients.Remove(client.id)) return;
            LeaveRoom(client);
        }

        void Send(Client client, JObject message)
        {
            try { client.writer.WriteLine(message.ToString(Formatting.None)); }
            catch (Exception) { }
        }

        void Rpc(Client client, int view, string name, params object[] args)
        {
            Send(client, new JObject { ["t"] = "rpc", ["view"] = view, ["name"] = name, ["args"] = JArray.FromObject(args), ["sender"] = 0, ["ts"] = Now });
        }

        IEnumerable<Client> InArena(Room room) { return room.players.Where(p => p.inArena).ToList(); }

        void Handle(Client client, JObject m)
        {
            int view = (int)m["view"];
            if ((string)m["t"] == "state")
            {
                if (views.TryGetValue(view, out View v) && v.owner == client.id)
                    foreach (Client other in InArena(v.room).Where(p => p != client))
                        Send(other, new JObject { ["t"] = "state", ["view"] = view, ["data"] = m["data"], ["sender"] = client.id, ["ts"] = Now });
                return;
            }
            string name = (string)m["name"];
            JArray a = (JArray)m["args"];
            if (view == settings.clientViewID) ClientRpc(client, name, a);
            else if (view == settings.chatViewID && name == "Message")
                foreach (Client c in clients.Values.ToList()) Rpc(c, settings.chatViewID, "Message", a[0], a[1], a[2], a[3]);
            else if (view == settings.roomViewID) RoomRpc(client, name, a);
            else if (views.TryGetValue(view, out View v)) ViewRpc(client, v, name);
        }

        void ClientRpc(Client client, string name, JArray a)
        {
            switch (name)
            {
                case "ServerList":
                    var list = rooms.Values.Select(r => new JObject
                    {
                        ["N"] = r.name, ["P"] = r.password, ["GM"] = r.gameMode, ["M"] = r.map, ["ID"] = r.groupID,
                        ["MP"] = r.maxPlayers, ["CP"] = r.players.Count, ["CF"] = r.canFly, ["G"] = r.gadgets
                    });
                    Rpc(client, settings.clientViewID, "ServerList", new JArray(list).ToString(Formatting.None));
                    break;
                case "CreateRoom":
                    Room room = new Room
                    {
                        groupID = nextRoom++, name = (string)a[0], password = (string)a[1] ?? string.Empty, map = (int)a[2],
                        maxPlayers = (int)a[3], gameMode = (string)a[4], canFly = (bool)a[5], gadgets = (bool)a[6],
                        nextGadget = (float)Now + settings.gadgetInterval
                    };
                    rooms[room.groupID] = room;
                    JoinRoom(client, room);
                    break;
                case "ConnectRoom":
                    if (!rooms.TryGetValue((int)a[0], out Room chosen)) Rpc(client, settings.clientViewID, "Error", "#01");
                    else if (chosen.players.Count >= chosen.maxPlayers) Rpc(client, settings.clientViewID, "Error", "#02");
                    else JoinRoom(client, chosen);
                    break;
                case "ConnectRandomRoom":
                    Room free = rooms.Values.FirstOrDefault(r => r.players.Count < r.maxPlayers);
                    if (free == null) Rpc(client, settings.clientViewID, "Error", "#01");
                    else JoinRoom(client, free);
                    break;
                case "JoinPlayerToGroup":
                    if (client.room == null) break;
                    if (!client.inArena)
                    {
                        client.inArena = true;
                        foreach (View v in views.Values.Where(v => v.room == client.room).ToList()) SendInstantiate(client, v);
                    }
                    Rpc(client, settings.clientViewID, "uLink_PlayerJoinedGroup", client.room.scoreA, client.room.scoreB);
                    break;
                case "AbandonarPartida":
                    LeaveRoom(client);
                    Rpc(client, settings.clientViewID, "AbandonarPartidaCallback");
                    break;
                case "SetCoinRate":
                    settings.coinRate = (int)a[0];
                    foreach (Client c in clients.Values.ToList()) Rpc(c, settings.clientViewID, "CoinEventFeedback", settings.coinRate);
                    break;
                case "GetServerInfos":
                    Rpc(client, settings.clientViewID, "GetServerInfos", clients.Count, rooms.Count);
                    break;
                case "DebugList":
                    var lines = rooms.Values.Select(r => "Room " + r.groupID + " \"" + r.name + "\" " + r.gameMode + " map " + r.map + ": "
                        + string.Join(", ", r.players.Select(p => p.name)));
                    Rpc(client, settings.clientViewID, "DebugList", "Players: " + string.Join(", ", clients.Values.Select(c => c.name))
                        + (rooms.Count > 0 ? "\n" + string.Join("\n", lines) : string.Empty));
                    break;
            }
        }

        void JoinRoom(Client client, Room room)
        {
            LeaveRoom(client);
            client.room = room;
            client.inArena = false;
            client.team = "noTeam";
            if (room.gameMode == "Team Match")
                client.team = room.players.Count(p => p.team == "team 1") <= room.players.Count(p => p.team == "team 2") ? "team 1" : "team 2";
            room.players.Add(client);
            Rpc(client, settings.clientViewID, "uLink_ConnectedToRoom", room.groupID, room.map, room.gameMode);
        }

        void LeaveRoom(Client client)
        {
            Room room = client.room;
            if (room == null) return;
            RemoveView(client.fighterView);
            client.fighterView = 0;
            room.players.Remove(client);
            client.room = null;
            client.inArena = false;
            if (room.players.Count == 0)
            {
                rooms.Remove(room.groupID);
                foreach (View v in views.Values.Where(v => v.room == room).ToList()) views.Remove(v.id);
            }
        }

        void RoomRpc(Client client, string name, JArray a)
        {
            Room room = client.room;
            if (room == null) return;
            switch (name)
            {
                case "RespawPlayer":
                    if (client.fighterView != 0) break;
                    client.colorID = (int)a[1];
                    View fighter = new View
                    {
                        id = nextView++, owner = client.id, room = room, ownerPrefab = settings.fighterPrefab, proxyPrefab = settings.fighterProxyPrefab,
                        data = new JArray(client.name, client.id, client.team, (string)a[0]),
                        pos = new JObject { ["x"] = settings.spawnX, ["y"] = settings.spawnY, ["z"] = 0 }
                    };
                    views[fighter.id] = fighter;
                    client.fighterView = fighter.id;
                    foreach (Client c in InArena(room)) SendInstantiate(c, fighter);
                    break;
                case "Death":
                    Client killer = room.players.FirstOrDefault(p => p.id == (int)a[1]);
                    string team = killer != null && killer != client ? killer.team : "noTeam";
                    if (team == "team 1") room.scoreA++;
                    else if (team == "team 2") room.scoreB++;
                    foreach (Client c in InArena(room))
                        Rpc(c, settings.roomViewID, "UpdateLogPVP", a[0], a[1], a[2], client.name, a[3], team);
                    RemoveView(client.fighterView);
                    client.fighterView = 0;
                    Rpc(client, settings.clientViewID, "uLink_PlayerJoinedGroup", room.scoreA, room.scoreB);
                    break;
                case "UpdateChat":
                    foreach (Client c in InArena(room)) Rpc(c, settings.roomViewID, "UpdateChat", a[0], a[1], a[2]);
                    break;
            }
        }

        void ViewRpc(Client client, View view, string name)
        {
            if (view.gadget && name == "PegarGadget")
            {
                foreach (Client c in InArena(view.room)) Rpc(c, settings.roomViewID, "UpdateLogGadget", client.name, client.colorID, (int)view.data[0]);
                RemoveView(view.id);
                return;
            }
            string passed = name == "Transformar" ? "GetTransformacao" : name == "Destransformar" ? "GetDestransformacao" : name == "SoltarKI" ? "GetSoltarKI" : null;
            if (passed == null || view.owner != client.id) return;
            foreach (Client c in InArena(view.room).Where(p => p != client)) Rpc(c, view.id, passed);
        }

        void SendInstantiate(Client to, View v)
        {
            Send(to, new JObject
            {
                ["t"] = "instantiate", ["view"] = v.id, ["owner"] = v.owner, ["ownerPrefab"] = v.ownerPrefab, ["proxyPrefab"] = v.proxyPrefab,
                ["data"] = v.data, ["pos"] = v.pos, ["sender"] = 0, ["ts"] = Now
            });
        }

        void RemoveView(int id)
        {
            if (!views.TryGetValue(id, out View v)) return;
            views.Remove(id);
            foreach (Client c in InArena(v.room)) Send(c, new JObject { ["t"] = "destroy", ["view"] = id });
        }

        void GadgetLoop()
        {
            while (running)
            {
                Thread.Sleep(200);
                lock (gate)
                {
                    foreach (Room room in rooms.Values.Where(r => r.gadgets && InArena(r).Any()).ToList())
                    {
                        if (Now < room.nextGadget) continue;
                        room.nextGadget = (float)Now + settings.gadgetInterval;
                        if (views.Values.Any(v => v.room == room && v.gadget)) continue;
                        int kind = settings.gadgetId >= 0 ? settings.gadgetId : random.Next(0, 4);
                        View gadget = new View
                        {
                            id = nextView++, owner = 0, room = room, ownerPrefab = settings.gadgetPrefab, proxyPrefab = settings.gadgetPrefab,
                            data = new JArray(kind), gadget = true,
                            pos = new JObject { ["x"] = settings.spawnX + 2, ["y"] = settings.spawnY - 8, ["z"] = 0 }
                        };
                        views[gadget.id] = gadget;
                        foreach (Client c in InArena(room)) SendInstantiate(c, gadget);
                    }
                }
            }
        }

        // ------------------------------------------------------------ web side
        void WebLoop()
        {
            while (running)
            {
                HttpListenerContext context;
                try { context = web.GetContext(); }
                catch (Exception) { return; }
                string reply;
                try { reply = Answer(context.Request); }
                catch (Exception e) { reply = "error"; Console.WriteLine("web: " + e.Message); }
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "text/plain; charset=utf-8";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            if (path.EndsWith("/version")) return settings.redirectPackage != string.Empty ? settings.redirectPackage : settings.webVersion.ToString();
            if (!path.EndsWith("redeemCode.php") && !path.EndsWith("redeemPersonagem.php")) return "error";
            string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            string code = form.Split('&').Select(p => p.Split('=')).Where(p => p.Length == 2 && p[0] == "code")
                .Select(p => WebUtility.UrlDecode(p[1])).FirstOrDefault();
            if (string.IsNullOrEmpty(code)) return "error";
            JObject codes = JObject.Parse(File.ReadAllText(settings.codesFile));
            lock (gate)
            {
                if (usedCodes.Contains(code)) return "error";
                if (path.EndsWith("redeemCode.php") && codes["money"]?[code] != null)
                {
                    usedCodes.Add(code);
                    return codes["money"][code].ToString();
                }
                if (path.EndsWith("redeemPersonagem.php") && codes["fighters"]?[code] != null)
                {
                    usedCodes.Add(code);
                    return new JArray(codes["fighters"][code]).ToString(Formatting.None);
                }
            }
            return "error";
        }
    }
}
