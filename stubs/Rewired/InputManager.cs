// Stand-in for Rewired (device input, headless): the input manager component of the game's
// "Rewired Input Manager" prefab, and its data: the game's actions and each player's default maps.
// When the prefab is instantiated the manager wakes and registers its data with ReInput.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
    public class InputManager : MonoBehaviour {
        [SerializeField] Data.UserData userData = new Data.UserData();

        void Awake() {
            ReInput.Register(userData);
        }
    }
}

namespace Rewired.Data {
    [Serializable]
    internal class UserData {
        public List<ActionData> actions = new List<ActionData>();
        public List<PlayerData> players = new List<PlayerData>();
    }

    [Serializable]
    internal class ActionData {
        public int id;
        public string name;
        public int categoryId;
    }

    /// <summary>A player's maps: the defaults in the input manager's data, or the bindings the user saved.</summary>
    [Serializable]
    internal class PlayerData {
        public int id;
        public List<MapData> maps = new List<MapData>();
    }

    [Serializable]
    internal class MapData {
        public ControllerType controllerType;
        public int categoryId;
        public List<ElementData> buttons = new List<ElementData>();
    }

    /// <summary>One button binding: a key (keyboard) or an element id (mouse) for an action's pole.</summary>
    [Serializable]
    internal class ElementData {
        public int actionId;
        public KeyCode keyCode;
        public int elementIdentifierId;
        public Pole pole;
    }
}
