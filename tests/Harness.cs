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
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Play : IDisposable
    {
        public readonly Server Server;
        public readonly GameServer.Settings ServerSettings;
        public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        readonly List<string> files = new List<string>();

        public Play(Action<GameServer.Settings> configure = null)
        {
            ServerSettings = new GameServer.Settings
            {
                gamePort = FreePort(), webPort = FreePort(), gadgetInterval = 1,
                codesFile = Path.Combine(AppContext.BaseDirectory, "codes.json")
            };
            configure?.Invoke(ServerSettings);
            Server = new Server(ServerSettings);
            Server.Start();
            files.Add(Prefs);
        }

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
            return new Host.Settings { gamePort = ServerSettings.gamePort, webPort = ServerSettings.webPort, prefsFile = prefs ?? Prefs };
        }

        /// <summary>Runs the game in this process with the commands, and returns all it printed.</summary>
        public string Run(string commands, Action<Host.Settings> configure = null)
        {
            Host.Settings settings = Client();
            configure?.Invoke(settings);
            var queue = new BlockingCollection<string>();
            foreach (string line in commands.Split('\n')) queue.Add(line.Trim());
            queue.CompleteAdding();
            var text = new StringBuilder();
            new Host.Game(settings, line => { lock (text) text.AppendLine(line); }).Run(queue);
            return text.ToString();
        }

        /// <summary>Starts a second game client as its own process, fed the commands.</summary>
        public Process Other(string commands)
        {
            string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            string script = Path.Combine(Path.GetTempPath(), "commands-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(script, commands.Replace("\r", string.Empty));
            files.Add(prefs);
            files.Add(script);
            var start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardOutput = true, RedirectStandardInput = true, UseShellExecute = false
            };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--gamePort", ServerSettings.gamePort.ToString(),
                "--webPort", ServerSettings.webPort.ToString(), "--prefsFile", prefs, "--commands", script })
                start.ArgumentList.Add(arg);
            Process p = Process.Start(start);
            p.StandardInput.Close();
            return p;
        }

        public void Dispose()
        {
            Server.Stop();
            foreach (string f in files) File.Delete(f);
        }
    }
}
