// Runs the game the way a player does: the server stand-in on free loopback ports, the host's scenes fed
// a command list, and what the game printed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using GameServer;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each instance owns one server on ports of its own and one prefs file of its own. Dispose
    /// stops that server and deletes every file the instance wrote.
    /// </summary>
    public sealed class Play : IDisposable
    {
        public readonly Server Server;
        public readonly GameServer.Settings ServerSettings;
        /// <summary>
        /// A fresh random name per instance keeps runs from reading one another's saved prefs.
        /// </summary>
        public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        readonly List<string> files = new List<string>();

        public Play(Action<GameServer.Settings> configure = null)
        {
            ServerSettings = new GameServer.Settings
            {
                gamePort = FreePort(), webPort = FreePort(), gadgetInterval = 1,
                codesFile = Path.Combine(AppContext.BaseDirectory, "codes.json")
            };
            // The overrides run before the server is built, so Start already uses them.
            configure?.Invoke(ServerSettings);
            Server = new Server(ServerSettings);
            Server.Start();
            files.Add(Prefs);
        }

        /// <summary>
        /// Port 0 makes the OS choose an unused port. The listener is released at once so the
        /// server can bind the same number, which is only known to be free at the moment it was
        /// picked.
        /// </summary>
        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        public Host.Settings Client(string prefs = null)
        {
            // With no file given, the client uses this instance's Prefs, so consecutive Run calls
            // share saved state.
            return new Host.Settings { gamePort = ServerSettings.gamePort, webPort = ServerSettings.webPort, prefsFile = prefs ?? Prefs };
        }

        /// <summary>Runs the game in this process with the commands, and returns all it printed; a comment line
        /// ("# name") runs the hook with that name there, in the game's frame loop.</summary>
        public string Run(string commands, Action<Host.Settings> configure = null, Action<string> hook = null)
        {
            Host.Settings settings = Client();
            configure?.Invoke(settings);
            var queue = new BlockingCollection<string>();
            // Trim drops a trailing '\r' and any indentation, so commands written with CRLF or
            // spaces still match.
            foreach (string line in commands.Split('\n')) queue.Add(line.Trim());
            // CompleteAdding marks the list as final, so a consuming enumeration ends after the
            // last command instead of waiting for more.
            queue.CompleteAdding();
            var text = new StringBuilder();
            new Host.Game(settings, line =>
            {
                // The lock keeps prints from other threads from interleaving inside the builder.
                lock (text) text.AppendLine(line);
                // Commands come back echoed as "> " plus the line, so "> # first page" calls the
                // hook with "first page".
                if (line.StartsWith("> #")) hook?.Invoke(line.Substring(3).Trim());
            }).Run(queue);
            return text.ToString();
        }

        /// <summary>Starts a second game client as its own process, fed the commands.</summary>
        public Process Other(string commands, string prefsJson = "{}")
        {
            // The second client gets its own prefs file, so it never touches the in-process
            // player's saved state.
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(prefs, prefsJson);
            string script = Path.Combine(Path.GetTempPath(), "commands-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(script, commands.Replace("\r", string.Empty));
            files.Add(prefs);
            files.Add(script);
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false
            };
            // ArgumentList passes each item as one argument, so temp paths with spaces arrive
            // intact.
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--gamePort", ServerSettings.gamePort.ToString(),
                "--webPort", ServerSettings.webPort.ToString(), "--prefsFile", prefs, "--commands", script })
                start.ArgumentList.Add(arg);
            Process p = Process.Start(start);
            // Commands come from the script file; closing stdin means the child never waits on
            // console input.
            p.StandardInput.Close();
            return p;
        }

        /// <summary>Writes the prefs a player already has.</summary>
        public void Seed(string json) { File.WriteAllText(Prefs, json); }

        public string PrefsText { get { return File.ReadAllText(Prefs); } }

        /// <summary>
        /// The 1.2 s wait lets the loading scene hand over to the menu before typing. The final 1 s
        /// gives the server's reply time to arrive.
        /// </summary>
        public static string Connect(string name) { return "wait 1.2\ntype PlayerName " + name + "\nclick Conectar\nwait 1\n"; }

        public void Dispose()
        {
            Server.Stop();
            foreach (string f in files) File.Delete(f);
        }
    }

    /// <summary>Another player's connection, speaking the server's protocol directly.</summary>
    public sealed class Raw : IDisposable
    {
        /// <summary>
        /// Messages go both ways as one compact JSON object per "\n"-terminated line.
        /// </summary>
        readonly TcpClient tcp = new TcpClient();
        readonly StreamWriter writer;
        public readonly List<JObject> Received = new List<JObject>();

        public Raw(Play play, string name)
        {
            tcp.Connect(IPAddress.Loopback, play.ServerSettings.gamePort);
            // AutoFlush sends each line at once, and the fixed "\n" keeps the line end independent
            // of the platform.
            writer = new StreamWriter(tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
            StreamReader reader = new StreamReader(tcp.GetStream());
            // The thread is a background thread, so it never keeps the test process alive. Closing
            // the socket in Dispose ends it through the swallowed exception or the null read.
            new System.Threading.Thread(() =>
            {
                try { string line; while ((line = reader.ReadLine()) != null) lock (Received) Received.Add(JObject.Parse(line)); }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            // The server's own gameVersion is sent, so this connection always passes the version
            // check.
            Send(new JObject { ["t"] = "connect", ["loginData"] = new JArray(play.ServerSettings.gameVersion, name) });
        }

        void Send(JObject m) { writer.WriteLine(m.ToString(Newtonsoft.Json.Formatting.None)); }

        public Raw Rpc(int view, string name, params object[] args)
        {
            Send(new JObject { ["t"] = "rpc", ["view"] = view, ["name"] = name, ["args"] = JArray.FromObject(args) });
            // The 100 ms pause gives the server time to handle the call before the next step. It
            // is a delay, not a confirmation.
            System.Threading.Thread.Sleep(100);
            return this;
        }

        public Raw Room(string name, string password = "", string mode = "Death Match", int map = 0, int players = 2, bool fly = true, bool gadgets = false)
        {
            // The argument order differs from this method's parameters: map and players come
            // before mode.
            return Rpc(1, "CreateRoom", name, password, map, players, mode, fly, gadgets);
        }

        public List<JObject> Rpcs(string name)
        {
            // A copy is taken under the lock, so callers can enumerate it while the reader thread
            // keeps appending.
            lock (Received) return Received.Where(m => (string)m["name"] == name).ToList();
        }

        public void Dispose() { tcp.Close(); }
    }
}
