// The start: does the engine's part. Builds the scenes, prefabs and assets, points every address at this
// machine, loads scene 0 and runs frames in game time that follows real time; reads commands (one a line)
// from standard input or a file and turns them into taps and keys. Taps and typing reach the game in the next
// frame's Update phase, as the engine's event system delivers them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public class Settings
    {
        public string serverHost = "127.0.0.1";
        public int gamePort = 7100;
        public int webPort = 7101;
        public string prefsFile = "prefs.json";
        /// <summary>The bundle identifier of this build (player settings).</summary>
        public string bundleIdentifier = "com.example.fighter";
        /// <summary>The bundle the game expects (ConfiguracaoLua.gameBundle).</summary>
        public string gameBundle = "com.example.fighter";
        public string gameVersion = "1.0";
        public int currentVersion = 1;
        public int clientViewID = 1;
        public int chatViewID = 2;
        public int roomViewID = 3;
        public string fighterPrefab = "Player";
        public string fighterProxyPrefab = "PlayerProxy";
        /// <summary>Seconds of game time a frame.</summary>
        public float frameTime = 0.02f;
        /// <summary>Game time to real time; 0 runs frames as fast as they go.</summary>
        public float timeScale = 1;
        public string commands = string.Empty;

        public string WebURL(string path) { return "http://" + serverHost + ":" + webPort + "/" + path; }
        public string VersionURL { get { return WebURL("version"); } }

        public static Settings Load(string[] args)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "host-settings.json");
            for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--settings") file = args[i + 1];
            JObject values = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            for (int i = 0; i + 1 < args.Length; i += 2)
                if (args[i] != "--settings") values[args[i].TrimStart('-')] = args[i + 1];
            return values.ToObject<Settings>();
        }
    }

    public class Game
    {
        readonly Settings settings;
        readonly Action<string> output;
        bool quit;
        string tap;
        static readonly string[] Taps = { "click", "type", "toggle", "touch" };

        public Game(Settings settings, Action<string> output)
        {
            this.settings = settings;
            this.output = output;
        }

        public static void Main(string[] args)
        {
            Settings settings = Settings.Load(args);
            Game game = new Game(settings, Console.WriteLine);
            TextReader input = settings.commands != string.Empty ? new StreamReader(settings.commands) : Console.In;
            var queue = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null) queue.Add(line);
                queue.CompleteAdding();
            }) { IsBackground = true }.Start();
            game.Run(queue);
        }

        /// <summary>Starts the game (scene 0) and runs it, taking commands as they come, until quit or the commands end.</summary>
        public void Run(BlockingCollection<string> commands)
        {
            Engine.Reset();
            StaticComponents.instance = null;
            UnityEngine.Debug.Output = output;
            PlayerPrefs.FilePath = Path.GetFullPath(settings.prefsFile);
            UnityEngine.Application.bundleIdentifier = settings.bundleIdentifier;
            Engine.QuitRequested += () => quit = true;
            Engine.BeforeUpdate += () => { string now = tap; tap = null; if (now != null) Command(now); };
            Assets assets = new Assets(settings);
            new Scenes(settings, assets);
            Engine.LoadLevelNow(0);

            Stopwatch clock = Stopwatch.StartNew();
            double gameTime = 0, waitUntil = 0;
            while (!quit)
            {
                if (gameTime >= waitUntil)
                {
                    if (commands.IsCompleted) break;
                    if (commands.TryTake(out string line, settings.timeScale > 0 ? 0 : -1))
                    {
                        string command = line.Trim();
                        double wait = Taps.Contains(command.Split(' ')[0]) ? Tap(command) : Command(command);
                        waitUntil = gameTime + wait;
                        if (wait == 0 && !quit) continue;
                    }
                }
                Engine.Frame(settings.frameTime);
                gameTime += settings.frameTime;
                if (settings.timeScale > 0)
                {
                    int ahead = (int)((gameTime / settings.timeScale - clock.Elapsed.TotalSeconds) * 1000);
                    if (ahead > 0) Thread.Sleep(ahead);
                }
            }
            uLink.Network.Disconnect();
        }

        void Say(string text) { output(text); }

        /// <summary>Hands a tap to the next frame's Update phase; returns that frame's time.</summary>
        double Tap(string line)
        {
            tap = line;
            return settings.frameTime;
        }

        /// <summary>Runs one command; returns the game time to wait before the next one.</summary>
        double Command(string line)
        {
            if (line == string.Empty) return 0;
            output("> " + line);
            if (line.StartsWith("#")) return 0;
            string[] words = line.Split(' ');
            string rest = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : string.Empty;
            switch (words[0])
            {
                case "click":
                    Button button = Find<Button>(rest);
                    if (button == null) Say("no button " + rest);
                    else if (!button.IsInteractable()) Say("button " + rest + " is not interactable");
                    else button.onClick.Invoke();
                    return 0;
                case "type":
                    string name = words.Length > 1 ? words[1] : string.Empty;
                    InputField field = Find<InputField>(name);
                    if (field == null) Say("no input field " + name);
                    else field.text = words.Length > 2 ? line.Substring(line.IndexOf(name, 5) + name.Length + 1) : string.Empty;
                    return 0;
                case "toggle":
                    Toggle toggle = words.Length > 2 ? Find<Toggle>(string.Join(" ", words.Skip(1).Take(words.Length - 2))) : null;
                    if (toggle == null) Say("no toggle " + rest);
                    else toggle.isOn = words.Last() == "on";
                    return 0;
                case "touch":
                    AndroidKeyboard keyboard = UnityEngine.Object.FindObjectOfType<AndroidKeyboard>();
                    if (keyboard == null) Say("no touch pad here");
                    else keyboard.Input(rest);
                    return 0;
                case "key":
                case "press":
                    if (!Enum.TryParse(words.Length > 1 ? words[1] : string.Empty, out KeyCode key)) { Say("no key " + rest); return 0; }
                    if (words[0] == "press") { Input.SetKey(key, true); Engine.Frame(settings.frameTime); Input.SetKey(key, false); return settings.frameTime; }
                    Input.SetKey(key, words.Length < 3 || words[2] == "down");
                    return 0;
                case "wait":
                    return double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds) ? seconds : 0;
                case "show":
                    Show();
                    return 0;
                case "quit":
                    quit = true;
                    return 0;
                default:
                    Say("unknown command " + words[0]);
                    return 0;
            }
        }

        static T Find<T>(string name) where T : Component
        {
            return Engine.SceneObjects().Where(go => go.name == name && go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        static IEnumerable<T> Active<T>() where T : Component
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).Where(c => c != null && (!(c is Behaviour b) || b.enabled));
        }

        void Show()
        {
            Say("scene " + Engine.LoadedLevel + " " + Engine.LoadedLevelName);
            foreach (Text text in Active<Text>()) if (text.text != string.Empty) Say("  text " + text.name + ": " + text.text);
            foreach (InputField field in Active<InputField>()) Say("  field " + field.name + ": " + field.text);
            Say("  buttons: " + string.Join(", ", Active<Button>().Where(b => b.IsInteractable()).Select(b => b.name)));
            foreach (Toggle toggle in Active<Toggle>()) Say("  toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
            foreach (Slider bar in Active<Slider>()) Say("  bar " + bar.name + ": " + bar.value.ToString("0.##", CultureInfo.InvariantCulture) + "/" + bar.maxValue);
            foreach (PlayerComponents fighter in Active<PlayerComponents>())
                Say("  fighter " + fighter.name + (fighter.isProxy ? " (other)" : string.Empty) + " at " + fighter.transform.position
                    + " facing " + fighter.GetAnimationObj().localScale.x + " animation " + fighter.GetAnimation() + " life " + fighter.life.lifeBar.localScale.x.ToString("0.##", CultureInfo.InvariantCulture)
                    + " character " + (fighter.currentCharacter != null ? fighter.currentCharacter.characterName : string.Empty));
            if (StaticComponents.instance != null)
                Say("  money: " + string.Join(", ", StaticComponents.instance.dinheiroManager.dinheiroList.Select(d => d.dinheiroName + " " + (int)d.dinheiroValue)));
        }
    }
}
