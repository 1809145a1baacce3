/*
 * Drives the game without a window, from text commands. Start sets SceneBuilder as the engine's
 * scene and prefab builder, points the services at a backend and loads the first scene. Execute
 * splits each line into words and then loads a scene, runs frames, holds a key, prints the visible
 * texts or calls a public method on a live component by reflection. Execute prints failures
 * instead of throwing, and after every command, failed or not, it calls EngineLoop.ApplyPending.
 * Stop calls GameServer.Stop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>What the Unity player and the editor's scenes do: the scene table, the backend's address, and the
    /// commands `scene`, `call`, `key`, `wait` and `show`.</summary>
    public static class GameHost
    {
        /// <summary>Scene name -> the class(es) at the scene's root, the main one first; "" where the main class is not
        /// in the code (MenuScene, ExplorationScene, ProfileScene): such a scene loads with the rest, or empty.</summary>
        public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]>
        {
            { "SplashScene", new[] { "SplashMain", "DRSteamManager" } },
            { "MenuScene", new[] { "", "MenusInstance" } },
            { "CampaignScene", new[] { "CampaignMain", "MenusInstance" } },
            { "FightScene", new[] { "FightMain" } },
            { "ExplorationScene", new[] { "" } },
            { "InfiniteDungeonScene", new[] { "InfiniteDungeonMain" } },
            { "ManorScene", new[] { "ManorMain" } },
            { "RouletteScene", new[] { "RouletteMain" } },
            { "ShopScene", new[] { "ShopMain", "MenusInstance" } },
            { "SkinScene", new[] { "SkinMain" } },
            { "CreditsScene", new[] { "CreditsScene" } },
            { "DemoLanguageSelection", new[] { "DemoLanguageSelectionMain" } },
            { "EquipmentScene", new[] { "EquipmentMain", "MenusInstance" } },
            { "CraftScene", new[] { "CraftMain" } },
            { "DungeonCreationScene", new[] { "DungeonCreationMain" } },
            { "ProfileScene", new[] { "" } },
        };

        /// <summary>
        /// The backend address handed to AbstractService.switchUrlTo. It is set once in Start,
        /// either from GAME_SERVER_URL or from the local GameServer.
        /// </summary>
        public static string ServerUrl { get; private set; }

        /// <summary>
        /// Sets the builder hooks and the service URL before the first LoadScene, so the first
        /// scene's code already sees both.
        /// </summary>
        public static void Start(string firstScene)
        {
            EngineLoop.SceneBuilder = SceneBuilder.BuildScene;
            EngineLoop.PrefabBuilder = SceneBuilder.BuildPrefab;
            ServerUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            // When the variable is unset or empty, the in-process GameServer is started and the
            // address its Start returns is used.
            if (string.IsNullOrEmpty(ServerUrl)) ServerUrl = GameServer.Start();
            AbstractService.switchUrlTo(ServerUrl);
            LoadScene(firstScene);
        }

        public static void Stop() { GameServer.Stop(); }

        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            // ApplyPending follows the load here, as it follows every command in Execute.
            EngineLoop.ApplyPending();
        }

        /// <summary>
        /// Runs one EngineLoop.Frame per count, so zero or a negative count runs none.
        /// </summary>
        public static void RunFrames(int frames) { for (int i = 0; i < frames; i++) EngineLoop.Frame(); }

        /// <summary>Runs one command line; what it finds wrong is printed, never thrown.</summary>
        public static void Execute(string line)
        {
            List<string> words = Split(line);
            // Blank lines and lines whose first word starts with # do nothing, not even
            // ApplyPending.
            if (words.Count == 0 || words[0].StartsWith("#")) return;
            try
            {
                switch (words[0])
                {
                    case "scene": LoadScene(words[1]); break;
                    // Counts seconds at 60 frames each, rounded: "wait 0.5" runs 30 frames and
                    // "wait 1.26" runs 76 (75.6 rounded). Parsing uses the invariant culture, so
                    // the decimal separator is '.'.
                    case "wait": RunFrames((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60)); break;
                    case "key":
                        // Key names parse case-insensitively against KeyCode, so "key space" gives
                        // KeyCode.Space; two frames then run. A missing word or an unknown name
                        // throws, and the catch below prints it.
                        Input.Hold((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                        RunFrames(2);
                        break;
                    case "show": Show(); break;
                    case "call": Call(words[1], words.Skip(2).ToList()); break;
                    default: Console.WriteLine("[host] unknown command: " + words[0]); break;
                }
            }
            catch (Exception e) { Console.WriteLine("[host] " + line + ": " + (e is TargetInvocationException ? e.InnerException : e)); }
            // Runs whether the command succeeded, failed or was unknown.
            EngineLoop.ApplyPending();
        }

        /// <summary>
        /// Prints the active scene's name, then every enabled, non-empty Text on an active object,
        /// with its hierarchy path.
        /// </summary>
        static void Show()
        {
            Console.WriteLine("[show] scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject go in EngineLoop.AllGameObjects())
                if (go.activeInHierarchy)
                    foreach (Text t in go.GetComponents<Text>())
                        if (t.enabled && !string.IsNullOrEmpty(t.text)) Console.WriteLine("  " + Path(go.transform) + ": " + t.text);
        }

        /// <summary>
        /// Joins names from the root down, e.g. "Canvas/Panel/Title".
        /// </summary>
        static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }

        /// <summary>`call TYPE[#N].METHOD ARGS`: a public method of the N-th active component of TYPE, as a button's OnClick
        /// (a PointerEventData parameter, as of OnDrop or OnBeginDrag, gets a new one).</summary>
        static void Call(string target, List<string> args)
        {
            // The last dot splits type from method, so "ShopMain#1.Buy" gives the type part
            // "ShopMain#1" and the method "Buy".
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            int index = 0, hash = typeName.IndexOf('#');
            // "#1" selects the second match, since the index is zero-based; without "#" the index
            // stays 0.
            if (hash >= 0) { index = int.Parse(typeName.Substring(hash + 1)); typeName = typeName.Substring(0, hash); }
            Type type = SceneBuilder.FindType(typeName);
            if (type == null) { Console.WriteLine("[host] no type " + typeName); return; }
            // Matches subclasses too (IsInstanceOfType), in EngineLoop.AllGameObjects order and
            // only on objects active in the hierarchy; Skip(index) then picks the N-th.
            Component component = EngineLoop.AllGameObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Component>()).Where(type.IsInstanceOfType).Skip(index).FirstOrDefault();
            if (component == null) { Console.WriteLine("[host] no active " + typeName + "#" + index + " in the scene"); return; }
            // Overloads are filtered by their count of non-PointerEventData parameters, which must
            // equal the argument count, because PointerEventData parameters take no argument.
            foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == method && m.GetParameters().Count(p => p.ParameterType != typeof(PointerEventData)) == args.Count))
            {
                object[] values;
                // An overload whose arguments don't convert is skipped and the next one is tried,
                // so the first overload that converts wins.
                if (!TryParse(m.GetParameters(), args, out values)) continue;
                object result = m.Invoke(component, values);
                // A returned IEnumerator is started as a coroutine on the component; any other
                // non-void result is printed, with null shown as "null".
                if (result is System.Collections.IEnumerator routine && component is MonoBehaviour mb) mb.StartCoroutine(routine);
                else if (m.ReturnType != typeof(void)) Console.WriteLine("[call] " + target + " => " + (result ?? "null"));
                return;
            }
            // Reached when no overload had the right count or none of them converted.
            Console.WriteLine("[host] no public method " + typeName + "." + method + " taking " + args.Count + " argument(s) as given");
        }

        static bool TryParse(ParameterInfo[] parameters, List<string> args, out object[] values)
        {
            values = new object[parameters.Length];
            // i walks the parameters and a walks the arguments separately, since PointerEventData
            // parameters consume no argument; the count filter in Call keeps a within args.
            for (int i = 0, a = 0; i < parameters.Length; i++)
            {
                Type t = parameters[i].ParameterType;
                try
                {
                    // Each such parameter gets a fresh event built on EventSystem.current.
                    if (t == typeof(PointerEventData)) { values[i] = new PointerEventData(EventSystem.current); continue; }
                    string arg = args[a++];
                    // Accepted types: string as given, enums case-insensitively, bool ("true" or
                    // "False"), and primitives and decimal by Convert with the invariant culture
                    // ("2.5" for a float). Any other parameter type, or a failed parse, returns
                    // false so that Call tries the next overload.
                    if (t == typeof(string)) values[i] = arg;
                    else if (t.IsEnum) values[i] = Enum.Parse(t, arg, true);
                    else if (t == typeof(bool)) values[i] = bool.Parse(arg);
                    else if (t.IsPrimitive || t == typeof(decimal)) values[i] = Convert.ChangeType(arg, t, CultureInfo.InvariantCulture);
                    else return false;
                }
                catch (Exception) { return false; }
            }
            return true;
        }

        static List<string> Split(string line)
        {
            var words = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line.Trim())
            {
                // A quote toggles quoting and is itself dropped, but it marks a word as started:
                // `""` yields an empty word, and `say "a b"` yields "say" and "a b".
                if (ch == '"') { quoted = !quoted; any = true; }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (any) words.Add(current.ToString()); current.Clear(); any = false; }
                else { current.Append(ch); any = true; }
            }
            // Adds the last word, which has no trailing whitespace to end it.
            if (any) words.Add(current.ToString());
            return words;
        }
    }
}
