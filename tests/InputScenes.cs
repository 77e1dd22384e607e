// Input test support: the objects of the input screens as their scenes hold them (art blank).
using System;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>The title's options screen with its button bindings screen, whose rows come from the list item prefab.</summary>
    sealed class BindingsScreen : IDisposable
    {
        readonly GameObject root;
        readonly GameOptionsViewController options;
        readonly ButtonBindingsViewController bindings;
        public int Changes;
        bool open;

        public BindingsScreen()
        {
            Harness.Boot();
            root = FrontEndScenes.Root("GameOptions");
            FrontEndScenes.Add<EventSystem>(FrontEndScenes.Child(root, "EventSystem"));
            bindings = FrontEndScenes.Add<ButtonBindingsViewController>(FrontEndScenes.Child(root, "ButtonBindings"));
            Host.BootScene.BindingsScreen(bindings);
            options = FrontEndScenes.Add<GameOptionsViewController>(root, ("buttonBindingsController", bindings));
            root.SetActive(true);
            ButtonBindingsViewController.OnAnyButtonBindingsChanged.AddListener(Changed);
            options.Show();
            Harness.Frames(30);
        }

        void Changed() => Changes++;

        /// <summary>Options ▸ Button bindings, clicked.</summary>
        public void OpenBindings()
        {
            Click(Harness.Field<Button>(Harness.Field<TextMenuItem>(options, "buttonBindings"), "menuItemButton"));
            Harness.Frames(30);
            open = true;
        }

        /// <summary>The bindings screen's back button, clicked: back to the options.</summary>
        public void CloseBindings()
        {
            Click(Harness.ButtonOf(bindings.backButton));
            Harness.Frames(30);
            open = false;
        }

        /// <summary>The remap prompt's back button, clicked.</summary>
        public void ClosePrompt()
        {
            Click(Harness.ButtonOf(Harness.Field<BackButton>(bindings.bindingsPrompt, "backButton")));
            Harness.Frames(2);
        }

        /// <summary>Whether the bindings screen is on screen.</summary>
        public bool BindingsShown => Harness.Field<Canvas>(bindings, "canvas").enabled;

        /// <summary>Clicks the row of the bindings screen named as the screen names it ("SPELL4", "DEFAULTS"...).</summary>
        public void ClickRow(string name)
        {
            ButtonBindingsListItem row = bindings.GetComponentsInChildren<ButtonBindingsListItem>(true).First(r => r.GetAction() == name);
            Click(Harness.Field<Button>(row, "button"));
            Harness.Frames(2);
        }

        static void Click(Component target) => EventSystem.current.Click(target.gameObject);

        public static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            Harness.Frames(1);
            Input.SetKey(key, false);
            Harness.Frames(1);
        }

        /// <summary>The keys of player 0's World keyboard map that press the action's pole.</summary>
        public static KeyCode[] Keys(GameActions action, Pole pole = Pole.Positive) =>
            ReInput.players.GetPlayer(0).controllers.maps.GetMap(ControllerType.Keyboard, 0, "World", "Default").GetButtonMaps()
                .Where(m => m.actionId == (int)action && m.axisContribution == pole).Select(m => m.keyCode).ToArray();

        /// <summary>A prompt still listening is cancelled with Escape once its warning has played; player 0 gets its default maps back.</summary>
        public void Dispose()
        {
            Harness.Frames(90);
            Key(KeyCode.Escape);
            if (open) CloseBindings();
            ButtonBindingsViewController.OnAnyButtonBindingsChanged.RemoveListener(Changed);
            options.Hide();
            Object.Destroy(root);
            var maps = ReInput.players.GetPlayer(0).controllers.maps;
            maps.LoadDefaultMaps(ControllerType.Keyboard);
            maps.LoadDefaultMaps(ControllerType.Mouse);
            Harness.Frames(1);
        }
    }
}
