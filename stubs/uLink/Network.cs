// Replacement of the uLink networking library (client side): one TCP connection to the game server on
// loopback, messages as lines of JSON, handled inside the engine's frame loop.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace uLink
{
    public enum RPCMode { Server, Others, All }
    public enum NetworkConnectionError { NoError, ConnectionFailed, TooManyConnectedPlayers }
    public enum NetworkDisconnection { Disconnected, LostConnection }

    public struct NetworkPlayer
    {
        public int id;
        public NetworkPlayer(int id) { this.id = id; }
        public static NetworkPlayer server { get { return new NetworkPlayer(0); } }
        public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.id == b.id; }
        public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkPlayer p && p.id == id; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return id.ToString(); }
    }

    public struct NetworkViewID
    {
        public int id;
        public NetworkViewID(int id) { this.id = id; }
        public static NetworkViewID unassigned { get { return new NetworkViewID(0); } }
        public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
        public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
        public override bool Equals(object o) { return o is NetworkViewID v && v.id == id; }
        public override int GetHashCode() { return id; }
    }

    public class NetworkMessageInfo
    {
        public NetworkPlayer sender;
        public double timestamp;
        public NetworkView networkView;
    }

    /// <summary>Values written or read in order: state of a view, or the initial data of an instantiate.</summary>
    public class BitStream
    {
        readonly List<JToken> values;
        int next;
        public bool isWriting { get; private set; }

        internal BitStream(bool writing, JArray data)
        {
            isWriting = writing;
            values = data == null ? new List<JToken>() : data.ToList();
        }
        public void Write<T>(T value) { values.Add(value == null ? JValue.CreateNull() : JToken.FromObject(value)); }
        public T Read<T>() { return values[next++].ToObject<T>(); }
        internal JArray ToArray() { return new JArray(values); }
    }

    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
    }

    public class NetworkView : UnityEngine.MonoBehaviour
    {
        /// <summary>Scene views get a fixed ID that the server knows (set by the scene); others get one at instantiate.</summary>
        public int sceneViewID;
        [NonSerialized] internal int assignedID;
        [NonSerialized] internal int ownerID;
        [NonSerialized] internal float lastSent;
        public BitStream initialData { get; internal set; }

        public NetworkViewID viewID { get { return new NetworkViewID(assignedID != 0 ? assignedID : sceneViewID); } }
        public NetworkPlayer owner { get { return new NetworkPlayer(ownerID); } }
        public bool isMine { get { return assignedID != 0 && ownerID == Network.player.id && ownerID != 0; } }

        public void RPC(string name, RPCMode mode, params object[] args) { Network.Send("rpc", viewID.id, name, args, mode.ToString()); }
        /// <summary>
        /// The target is ignored and the call always goes out with mode Server, whereas uLink sends
        /// this overload to the given player.
        /// </summary>
        public void RPC(string name, NetworkPlayer target, params object[] args) { Network.Send("rpc", viewID.id, name, args, "Server"); }
        /// <summary>
        /// This goes over the same TCP stream as a reliable RPC, whereas uLink sends it unreliably.
        /// </summary>
        public void UnreliableRPC(string name, NetworkPlayer target, params object[] args) { RPC(name, target, args); }
    }

    public static class Network
    {
        static TcpClient client;
        static StreamWriter writer;
        static readonly ConcurrentQueue<JObject> inbox = new ConcurrentQueue<JObject>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double serverTimeOffset;
        static int generation;

        public static int sendRate = 15;
        public static NetworkPlayer player { get; private set; }
        public static bool isClient { get; private set; }
        /// <summary>
        /// This is fixed false in this stub, whereas in uLink it is a setting the game can change.
        /// </summary>
        public static bool isAuthoritativeServer { get { return false; } }
        /// <summary>The server's clock, as this client estimates it.</summary>
        public static double time { get { return clock.Elapsed.TotalSeconds + serverTimeOffset; } }

        public static NetworkConnectionError Connect(string host, int port, string password, params object[] loginData)
        {
            Engine.BeforeUpdate -= Pump;
            Engine.BeforeUpdate += Pump;
            Close();
            int mine = ++generation;
            new Thread(() => Run(mine, host, port, password, loginData)) { IsBackground = true }.Start();
            return NetworkConnectionError.NoError;
        }

        public static void Disconnect()
        {
            if (!isClient) return;
            Close();
            inbox.Enqueue(new JObject { ["t"] = "closed", ["gen"] = generation, ["why"] = "Disconnected" });
        }

        static void Close()
        {
            generation++;
            isClient = false;
            try { client?.Close(); } catch (Exception) { }
            client = null;
            writer = null;
        }

        static void Run(int mine, string host, int port, string password, object[] loginData)
        {
            TcpClient tcp = new TcpClient();
            try { tcp.Connect(host, port); }
            catch (Exception)
            {
                inbox.Enqueue(new JObject { ["t"] = "refused", ["gen"] = mine, ["error"] = "ConnectionFailed" });
                return;
            }
            var stream = tcp.GetStream();
            var w = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            lock (inbox)
            {
                if (mine != generation) { tcp.Close(); return; }
                client = tcp;
                writer = w;
            }
            Write(new JObject { ["t"] = "connect", ["password"] = password, ["loginData"] = JArray.FromObject(loginData) });
            var reader = new StreamReader(stream, Encoding.UTF8);
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JObject message = JObject.Parse(line);
                    message["gen"] = mine;
                    inbox.Enqueue(message);
                }
            }
            catch (Exception) { }
            inbox.Enqueue(new JObject { ["t"] = "closed", ["gen"] = mine, ["why"] = "LostConnection" });
        }

        static void Write(JObject message)
        {
            lock (inbox)
            {
                try { writer?.WriteLine(message.ToString(Formatting.None)); }
                catch (Exception) { }
            }
        }

        internal static void Send(string type, int view, string name, object[] args, string mode)
        {
            Write(new JObject { ["t"] = type, ["view"] = view, ["name"] = name, ["mode"] = mode, ["args"] = JArray.FromObject(args ?? new object[0]) });
        }

        static IEnumerable<NetworkView> Views()
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                {
                    NetworkView view = go.GetComponent<NetworkView>();
                    if (view != null) yield return view;
                }
        }

        static NetworkView FindView(int id) { return Views().FirstOrDefault(v => v.viewID.id == id); }

        static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in Engine.SceneObjects()) Engine.SendToObject(go, message, args);
        }

        /// <summary>Handles what the server sent, and sends the owned views' state; runs once a frame.</summary>
        static void Pump()
        {
            while (inbox.TryDequeue(out JObject m))
            {
                if ((int)m["gen"] != generation) continue;
                try { Handle(m); }
                catch (Exception e) { UnityEngine.Debug.LogError("uLink: " + e.Message); }
            }
            if (!isClient) return;
            foreach (NetworkView view in Views().ToList())
            {
                if (!view.isMine || Time.time - view.lastSent < 1f / sendRate) continue;
                view.lastSent = Time.time;
                BitStream stream = new BitStream(true, null);
                var info = new NetworkMessageInfo { sender = player, timestamp = time, networkView = view };
                Engine.SendToObject(view.gameObject, "uLink_OnSerializeNetworkView", stream, info);
                Write(new JObject { ["t"] = "state", ["view"] = view.viewID.id, ["data"] = stream.ToArray() });
            }
        }

        static void Handle(JObject m)
        {
            switch ((string)m["t"])
            {
                case "accepted":
                    player = new NetworkPlayer((int)m["player"]);
                    serverTimeOffset = (double)m["time"] - clock.Elapsed.TotalSeconds;
                    isClient = true;
                    Broadcast("uLink_OnConnectedToServer");
                    break;
                case "refused":
                    Close();
                    Broadcast("uLink_OnFailedToConnect", Enum.Parse(typeof(NetworkConnectionError), (string)m["error"]));
                    break;
                case "closed":
                    bool wasClient = isClient || (string)m["why"] == "Disconnected";
                    Close();
                    if (wasClient) Broadcast("uLink_OnDisconnectedFromServer", Enum.Parse(typeof(NetworkDisconnection), (string)m["why"]));
                    else Broadcast("uLink_OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
                    break;
                case "rpc":
                    NetworkView target = FindView((int)m["view"]);
                    if (target != null) CallRPC(target, (string)m["name"], (JArray)m["args"], Info(m, target));
                    break;
                case "instantiate":
                    Instantiate(m);
                    break;
                case "destroy":
                    NetworkView gone = FindView((int)m["view"]);
                    if (gone != null) UnityEngine.Object.Destroy(gone.gameObject);
                    break;
                case "state":
                    NetworkView proxy = FindView((int)m["view"]);
                    if (proxy != null && !proxy.isMine)
                        Engine.SendToObject(proxy.gameObject, "uLink_OnSerializeNetworkView", new BitStream(false, (JArray)m["data"]), Info(m, proxy));
                    break;
            }
        }

        static NetworkMessageInfo Info(JObject m, NetworkView view)
        {
            return new NetworkMessageInfo { sender = new NetworkPlayer((int?)m["sender"] ?? 0), timestamp = (double?)m["ts"] ?? time, networkView = view };
        }

        static void Instantiate(JObject m)
        {
            int ownerID = (int)m["owner"];
            string prefabName = ownerID == player.id ? (string)m["ownerPrefab"] : (string)m["proxyPrefab"];
            GameObject prefab = Resources.Load(prefabName) as GameObject;
            if (prefab == null) { UnityEngine.Debug.LogError("uLink: no prefab " + prefabName); return; }
            Vector3 position = m["pos"] != null ? m["pos"].ToObject<Vector3>() : Vector3.zero;
            GameObject go = UnityEngine.Object.Instantiate(prefab, position, Quaternion.identity);
            NetworkView view = go.GetComponent<NetworkView>();
            view.assignedID = (int)m["view"];
            view.ownerID = ownerID;
            view.initialData = new BitStream(false, (JArray)m["data"]);
            Engine.SendToObject(go, "uLink_OnNetworkInstantiate", Info(m, view));
        }

        static void CallRPC(NetworkView view, string name, JArray args, NetworkMessageInfo info)
        {
            foreach (Component c in view.gameObject.GetComponents<UnityEngine.MonoBehaviour>())
            {
                MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.IsDefined(typeof(RPC), true));
                if (method == null) continue;
                ParameterInfo[] ps = method.GetParameters();
                object[] values = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    values[i] = ps[i].ParameterType == typeof(NetworkMessageInfo) ? info : args[i].ToObject(ps[i].ParameterType);
                try { method.Invoke(c, values); }
                catch (TargetInvocationException e)
                {
                    UnityEngine.Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in RPC " + name + "\n" + e.InnerException.StackTrace);
                }
                return;
            }
            UnityEngine.Debug.LogWarning("uLink: no RPC " + name + " on " + view.name);
        }
    }
}

/// <summary>The network view component that scenes and prefabs carry.</summary>
public class uLinkNetworkView : uLink.NetworkView { }
