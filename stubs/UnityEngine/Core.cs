// Stand-in for Unity's core services: Time, Input, Application, PlayerPrefs (kept in a file), Resources,
// Debug, yield instructions and WWW/WWWForm (real HTTP).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Debug
    {
        /// <summary>Where everything the scripts print goes (standard output unless the host says otherwise).</summary>
        public static Action<string> Output = Console.WriteLine;
        public static void Log(object message) { Output(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Output("Warning: " + message); }
        public static void LogError(object message) { Output("Error: " + message); }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        /// <summary>The host holds or releases a key; the change is seen from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown) pressed.Add(key); else released.Add(key);
        }
        internal static void BeginFrame()
        {
            down.Clear(); up.Clear();
            foreach (KeyCode k in pressed) if (held.Add(k)) down.Add(k);
            foreach (KeyCode k in released) if (!pressed.Contains(k) && held.Remove(k)) up.Add(k);
            pressed.Clear(); released.Clear();
        }
        internal static void ReleaseAll() { held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); released.Clear(); }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Application
    {
        /// <summary>Set by the host from its player settings.</summary>
        public static string bundleIdentifier = string.Empty;
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
        public static int loadedLevel { get { return Engine.LoadedLevel; } }
        public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
        public static void Quit() { Debug.Log("Application.Quit"); Engine.Quit(); }
        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static string path;

        /// <summary>The file the prefs live in (a player setting of the host).</summary>
        public static string FilePath
        {
            get { return path; }
            set { path = value; values = null; }
        }

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values != null) return values;
                values = path != null && File.Exists(path) && new FileInfo(path).Length > 0
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                    : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        static void Put(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Every set writes the whole file at once, whereas Unity keeps changes in memory until
            // Save or quitting.
            Save();
        }

        public static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(Values));
        }

        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetString(string key, string value) { Put(key, value ?? string.Empty); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    /// <summary>An HTTP request that runs in the background; a coroutine that yields it resumes when it is done.</summary>
    public sealed class WWW : YieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Task<string> request;

        public WWW(string url) { request = Fetch(() => client.GetAsync(url)); }

        public WWW(string url, WWWForm form) { request = Fetch(() => client.PostAsync(url, new FormUrlEncodedContent(form.fields))); }

        /// <summary>The reply's body; empty when the request fails.</summary>
        static async Task<string> Fetch(Func<Task<HttpResponseMessage>> send)
        {
            try
            {
                HttpResponseMessage response = await send().ConfigureAwait(false);
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.Result; } }
    }
}
