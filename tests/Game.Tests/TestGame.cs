/*
 * Gives each test a fresh run of the game. Start resets the engine loop and the mutable static
 * fields of the service and server assemblies, re-runs their static constructors, points the game
 * at a new temporary data folder through an environment variable, captures console output, and
 * then starts the host on a scene. Run, Printed, File and Find then drive the host with command
 * strings and read back printed text, saved files and live components. Start must come first,
 * because DataDir and Output belong to the latest run, and the assembly attribute turns off
 * parallel tests because all of this state is process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts the game as the host does, in a new data folder, with the game's static state reset, and keeps
    /// what it prints.</summary>
    public static class TestGame
    {
        /// <summary>
        /// Replaced on every Start, so Printed shows only what the latest run wrote.
        /// </summary>
        public static StringWriter Output = new StringWriter();
        public static string DataDir { get; private set; }

        public static void Start(string scene, Action<string> prepare = null)
        {
            EngineLoop.Reset();
            ResetStatics(typeof(AbstractService).Assembly);
            ResetStatics(typeof(GameServer).Assembly);
            // GameServer is skipped by ResetStatics, so its collections are emptied here instead
            // and keep the same objects.
            GameServer.Received.Clear(); GameServer.Profiles.Clear(); GameServer.Matches.Clear(); GameServer.Results.Clear();
            Application.systemLanguage = SystemLanguage.English;
            // Clears any platform value left by an earlier test; prepare runs later and can set it
            // again.
            Environment.SetEnvironmentVariable("GAME_PLATFORM", null);
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own folder
            // name.
            DataDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
            // Runs after the folder exists and before the host starts, so files written here are
            // read at startup.
            prepare?.Invoke(DataDir);
            Output = new StringWriter();
            // Redirected before GameHost.Start so that output printed during startup is captured
            // too.
            Console.SetOut(Output);
            GameHost.Start(scene);
        }

        public static void Run(params string[] commands) { foreach (string c in commands) GameHost.Execute(c); }
        public static string Printed { get { return Output.ToString(); } }
        public static string File(string name) { return System.IO.File.ReadAllText(Path.Combine(DataDir, name)); }

        public static T Find<T>() where T : Component
        {
            // Returns the first active object, in AllGameObjects order, that carries a T, or null
            // if there is none.
            return EngineLoop.AllGameObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        // Each test is a new run of the player: the game's singletons and caches start again.
        static void ResetStatics(Assembly assembly)
        {
            foreach (Type t in assembly.GetTypes())
            {
                // Because && binds tighter than ||, the namespace test is one condition. Open
                // generic types are skipped since their static fields cannot be set.
                if (t.Namespace != null && t.Namespace.StartsWith("UnityEngine") || t == typeof(GameServer) || t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer == null) continue;
                // TypeInitializer.Invoke does nothing once the type is initialised: call the .cctor again from IL.
                var cctor = new System.Reflection.Emit.DynamicMethod("cctor", null, Type.EmptyTypes, t.Module, true);
                var il = cctor.GetILGenerator();
                il.Emit(System.Reflection.Emit.OpCodes.Call, t.TypeInitializer);
                il.Emit(System.Reflection.Emit.OpCodes.Ret);
                cctor.Invoke(null, null);
            }
        }
    }
}
