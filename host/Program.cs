// The start: does the engine's part of launching the game, headless.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        /// <summary>
        /// As the engine at launch: the BeforeSceneLoad methods, the boot scene, the AfterSceneLoad
        /// methods, then the frame loop for the given number of frames (default 300) at 60 frames a second.
        /// "--development" launches a development build (a release player otherwise).
        /// </summary>
        public static int Main(string[] args)
        {
            var rest = new List<string>(args);
            UnityEngine.Debug.isDebugBuild = rest.Remove("--development");
            int frames = rest.Count > 0 ? int.Parse(rest[0]) : 300;
            Boot();
            for (int i = 0; i < frames && !Application.quitRequested; i++) {
                EngineLoop.Step(1f / 60f);
            }
            return 0;
        }

        /// <summary>Everything before the first frame: the project's layer collisions, the load methods around the boot scene.</summary>
        public static void Boot()
        {
            LayerCollisions();
            SceneManager.SetFirstSceneName("Bootstrap");
            RunInitializeOnLoadMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
            BootScene.Load();
            RunInitializeOnLoadMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        /// <summary>
        /// The project's 2D layer collision matrix, as the engine loads it from the physics settings: a
        /// layer meets only the layers whose colliders its handlers take, the rest are ignored. Sensors,
        /// damage zones and spike traps sit on Default.
        /// </summary>
        static void LayerCollisions()
        {
            string[] movers = { "PlayerMover", "Mover", "NPCMover" };
            var meets = new (string layer, string[] others)[] {
                // Sensors, damage zones and traps take a unit by its hitbox.
                ("Default", new[] { "PlayerHitbox", "MonsterHitbox" }),
                // Portals, checkpoints, chests, interactables and beacons take a unit by its mover.
                ("Trigger", movers),
                ("Projectile", new[] { "PlayerHitbox", "MonsterHitbox", "Obstacle" }),
                ("Collectible", new[] { "Collector" }),
                // A hero's mover meets its movement boundary and the other units' movers (the game turns
                // hero/hero and NPC/hero contacts off at times); a monster's meets its movement obstacles.
                ("PlayerMover", new[] { "OverworldBoundary", "LandBoundary", "Obstacle", "PlayerMover", "Mover", "NPCMover" }),
                ("Mover", new[] { "Obstacle", "Mover", "LandBoundary" }),
            };
            for (int a = 0; a < 32; a++) {
                for (int b = a; b < 32; b++) Physics2D.IgnoreLayerCollision(a, b);
            }
            foreach (var (layer, others) in meets) {
                foreach (string other in others) Physics2D.IgnoreLayerCollision(LayerMask.NameToLayer(layer), LayerMask.NameToLayer(other), false);
            }
        }

        /// <summary>The game assembly's static [RuntimeInitializeOnLoadMethod] methods of the given load type.</summary>
        static void RunInitializeOnLoadMethods(RuntimeInitializeLoadType loadType)
        {
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (Type type in typeof(Bootstrap).Assembly.GetTypes()) {
                foreach (MethodInfo method in type.GetMethods(flags)) {
                    var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (attribute == null || attribute.loadType != loadType) continue;
                    try {
                        method.Invoke(null, null);
                    } catch (TargetInvocationException e) {
                        Debug.LogException(e.InnerException);
                    }
                }
            }
        }
    }
}
