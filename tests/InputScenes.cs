// Input test support: the objects of the input screens as their scenes hold them (art blank), with
// the actions and default bindings that the input manager's data gives player 0.
using System;
using Rewired;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>The remap prompt of the button bindings screen and one row of it, listening for a key.</summary>
    sealed class RemapPrompt : IDisposable
    {
        readonly GameObject root;
        readonly ButtonBindingsPrompt prompt;
        readonly ButtonBindingsListItem item;
        readonly ControllerMap world;
        public bool Done;

        public RemapPrompt()
        {
            Harness.Boot();
            var maps = ReInput.players.GetPlayer(0).controllers.maps;
            world = maps.GetMap(ControllerType.Keyboard, 0, "World", "Default");
            // The menus' own keys are bound in the UI map by default.
            ControllerMap ui = maps.GetMap(ControllerType.Keyboard, 0, "UI", "Default");
            foreach (KeyCode key in new[] { KeyCode.Return, KeyCode.LeftArrow, KeyCode.Escape })
                ui.ReplaceOrCreateElementMap(new ElementAssignment(key, ModifierKeyFlags.None, (int)GameActions.UISubmit, Pole.Positive), out _);
            root = FrontEndScenes.Root("ButtonBindings");
            item = FrontEndScenes.Add<ButtonBindingsListItem>(FrontEndScenes.Child(root, "Row"));
            prompt = FrontEndScenes.Add<ButtonBindingsPrompt>(FrontEndScenes.Child(root, "Prompt"));
            root.SetActive(true);
        }

        /// <summary>As the row's submit does: the prompt for the action (named as the input manager names it) and range.</summary>
        public void Show(GameActions action, string actionName, AxisRange range)
        {
            InputAction inputAction = ReInput.mapping.AddAction((int)action, actionName, 1);
            prompt.ShowAssignmentDialog("PRESS", new ButtonBindingsViewController.AssignAction(inputAction, range), item, () => Done = true);
            Harness.Frames(2);
        }

        public static void Key(KeyCode key)
        {
            Input.SetKey(key, true);
            Harness.Frames(1);
            Input.SetKey(key, false);
            Harness.Frames(1);
        }

        public bool Bound(GameActions action, KeyCode key, Pole pole) =>
            Array.Exists(world.GetButtonMaps(), m => m.actionId == (int)action && m.keyCode == key && m.axisContribution == pole);

        public void Dispose()
        {
            foreach (ActionElementMap m in world.GetButtonMaps()) world.DeleteElementMap(m.id);
            Object.Destroy(root);
            Harness.Frames(1);
        }
    }
}
