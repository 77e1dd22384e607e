// Shared test support. The engine stand-in keeps its state in statics, so the tests run one at a time
// in one process, on one booted game, each on entities and objects of its own.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Harness
    {
        static bool booted;

        /// <summary>The scene the boot came to, before any test moved on.</summary>
        public static string FirstScene { get; private set; }

        /// <summary>Saves, settings and logs go to a folder of this run, not the user's.</summary>
        [ModuleInitializer]
        internal static void UseFolderOfThisRun()
        {
            string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
        }

        /// <summary>Starts the program as the host does, once, and runs it until the first scene is in.</summary>
        public static void Boot()
        {
            if (booted) return;
            booted = true;
            Host.Program.Boot();
            RunUntil(() => Contexts.sharedInstance.framework.hasSceneTransition
                && Contexts.sharedInstance.framework.sceneTransitionEntity.isTransitionEnterEnded
                && SceneManager.GetActiveScene().name != "Bootstrap");
            FirstScene = SceneManager.GetActiveScene().name;
        }

        /// <summary>Boots, and starts the game systems as a gameplay scene does.</summary>
        public static void StartGame()
        {
            Boot();
            if (!Bootstrap.AreGameSystemsStarted()) Bootstrap.StartGameSystems();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) EngineLoop.Step(1f / 60f);
        }

        /// <summary>A field of the object's own type, public or not, as a scene or prefab holds it.</summary>
        public static T Field<T>(object target, string name) =>
            (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);

        /// <summary>The uGUI button that a back button's menu item is clicked through.</summary>
        public static UnityEngine.UI.Button ButtonOf(BackButton back) =>
            Field<UnityEngine.UI.Button>(Field<TextMenuItem>(back, "menuItem"), "menuItemButton");

        /// <summary>Holds a button of player 0 until its long press (a menu's press) has gone once, lets it go, then runs the given frames.</summary>
        public static void Hold(int actionId, int framesAfter)
        {
            Rewired.Player player = Rewired.ReInput.players.GetPlayer(0);
            int longPresses = 0;
            Action<Rewired.InputActionEventData> count = e => longPresses++;
            player.AddInputEventDelegate(count, Rewired.UpdateLoopType.Update, Rewired.InputActionEventType.ButtonLongPressed, actionId);
            player.SetButton(actionId, true);
            RunUntil(() => longPresses > 0, 60);
            player.SetButton(actionId, false);
            player.RemoveInputEventDelegate(count);
            Frames(framesAfter);
        }

        /// <summary>The exceptions that the game logs while the action runs.</summary>
        public static System.Collections.Generic.List<string> ExceptionsOf(Action action)
        {
            var thrown = new System.Collections.Generic.List<string>();
            Application.LogCallback onLog = (message, stack, type) => { if (type == LogType.Exception) thrown.Add(message); };
            Application.logMessageReceived += onLog;
            try { action(); } finally { Application.logMessageReceived -= onLog; }
            return thrown;
        }

        /// <summary>Runs frames until the condition holds; false if it does not within the limit.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 1200)
        {
            for (int i = 0; i < maxFrames; i++) {
                if (condition()) return true;
                EngineLoop.Step(1f / 60f);
            }
            return condition();
        }
    }
}
