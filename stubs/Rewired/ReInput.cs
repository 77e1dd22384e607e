// Stand-in for Rewired (device input, headless): the static entry. Always ready: players, a
// keyboard, a mouse and no joystick (the host may add some); the input manager registers the game's
// actions and default maps when it wakes. Once a frame it samples the host-set button/axis values
// and the held keys of every player and sends the input events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
    public static class ReInput {
        internal const int SystemPlayerId = 9999999;

        /// <summary>How long a button must be held before ButtonLongPressed is sent, each frame from then on while it stays held (unscaled seconds).</summary>
        internal static float longPressSeconds = 0.25f;

        public static PlayerHelper players { get; private set; }
        public static MappingHelper mapping { get; private set; }
        public static ControllerHelper controllers { get; private set; }
        public static UserDataStore userDataStore { get; private set; }
        public static TimeHelper time { get; private set; }

        public static bool isReady {
            get { return true; }
        }

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        static Data.UserData userData = new Data.UserData();

        static ReInput() {
            players = new PlayerHelper();
            mapping = new MappingHelper();
            controllers = new ControllerHelper();
            userDataStore = new UserDataStore();
            time = new TimeHelper();
            EngineLoop.AfterUpdate += Sample;
        }

        /// <summary>The input manager's data: its actions are registered, each player gets its default maps, then the saved bindings.</summary>
        internal static void Register(Data.UserData data) {
            userData = data;
            foreach (Data.ActionData action in data.actions) mapping.AddAction(action.id, action.name, action.categoryId);
            foreach (Player player in players.AllPlayers) player.controllers.maps.LoadDefaultMaps(ControllerType.Keyboard);
            userDataStore.Load();
        }

        internal static List<Data.MapData> DefaultMaps(int playerId) {
            Data.PlayerData player = userData.players.Find(p => p.id == playerId);
            return player != null ? player.maps : new List<Data.MapData>();
        }

        /// <summary>
        /// Once a frame, after Update (also while paused): takes the host's values as the state
        /// that the next frame's Update reads, and sends the input events.
        /// </summary>
        static void Sample() {
            float now = Time.unscaledTime;
            foreach (Player player in players.AllPlayers) player.Sample(now);
        }

        public class PlayerHelper {
            readonly List<Player> players = new List<Player>();
            readonly Player systemPlayer = new Player(SystemPlayerId, "SystemPlayer", true, true);
            readonly List<Player> allPlayers = new List<Player>();

            internal PlayerHelper() {
                players.Add(new Player(0, "Player0", true, true));
                players.Add(new Player(1, "Player1", false, false));
                allPlayers.Add(systemPlayer);
                allPlayers.AddRange(players);
            }

            public int playerCount {
                get { return players.Count; }
            }

            public IList<Player> AllPlayers {
                get { return allPlayers; }
            }

            /// <summary>The player with that id (0, 1, or SystemPlayerId); null for any other id.</summary>
            public Player GetPlayer(int playerId) {
                if (playerId == SystemPlayerId) return systemPlayer;
                return playerId >= 0 && playerId < players.Count ? players[playerId] : null;
            }

            public Player GetSystemPlayer() {
                return systemPlayer;
            }

            public IList<Player> GetPlayers(bool includeSystemPlayer) {
                return includeSystemPlayer ? allPlayers : players;
            }
        }

        /// <summary>
        /// Actions and map categories. The game names its actions by id (its own enums) and by the
        /// names the input manager's data gives them; an unknown name gives null/-1.
        /// </summary>
        public class MappingHelper {
            readonly List<InputAction> actions = new List<InputAction>();
            readonly Dictionary<string, int> categories = new Dictionary<string, int> { { "World", 1 }, { "UI", 2 } };

            internal InputAction AddAction(int id, string name, int categoryId) {
                InputAction action = GetAction(id);
                action.name = name;
                action.descriptiveName = name;
                action.categoryId = categoryId;
                return action;
            }

            /// <summary>The action with that id; one is made on first use if the input manager's data has none.</summary>
            public InputAction GetAction(int actionId) {
                foreach (InputAction action in actions) {
                    if (action.id == actionId) return action;
                }
                InputAction created = new InputAction { id = actionId, name = string.Empty, descriptiveName = string.Empty };
                actions.Add(created);
                return created;
            }

            public InputAction GetAction(string actionName) {
                if (string.IsNullOrEmpty(actionName)) return null;
                foreach (InputAction action in actions) {
                    if (action.name == actionName) return action;
                }
                return null;
            }

            public int GetActionId(string actionName) {
                InputAction action = GetAction(actionName);
                return action != null ? action.id : -1;
            }

            internal int GetMapCategoryId(string categoryName) {
                int id;
                return categoryName != null && categories.TryGetValue(categoryName, out id) ? id : -1;
            }

            /// <summary>A map of the pad model with that Guid; no pad bindings are known headless, so it is empty.</summary>
            public JoystickMap GetJoystickMapInstance(Guid hardwareTypeGuid, int categoryId, int layoutId) {
                return new JoystickMap { controllerType = ControllerType.Joystick, categoryId = categoryId, layoutId = layoutId };
            }
        }

        public class ControllerHelper {
            readonly List<Joystick> joysticks = new List<Joystick>();
            int nextJoystickId;

            public Keyboard Keyboard { get; private set; }
            public Mouse Mouse { get; private set; }

            internal ControllerHelper() {
                Keyboard = new Keyboard();
                Mouse = new Mouse();
            }

            public IList<Joystick> Joysticks {
                get { return joysticks; }
            }

            /// <summary>Host input: connects a pad, with an id that no pad has had, and raises ControllerConnectedEvent.</summary>
            internal Joystick AddJoystick(string name, Guid hardwareTypeGuid) {
                Joystick joystick = new Joystick(nextJoystickId++, name, hardwareTypeGuid);
                joysticks.Add(joystick);
                if (ControllerConnectedEvent != null) ControllerConnectedEvent(new ControllerStatusChangedEventArgs(name, joystick.id, ControllerType.Joystick));
                return joystick;
            }

            /// <summary>Host input: disconnects a pad and raises ControllerDisconnectedEvent.</summary>
            internal void RemoveJoystick(Joystick joystick) {
                if (!joysticks.Remove(joystick)) return;
                foreach (Player player in players.AllPlayers) player.controllers.Joysticks.Remove(joystick);
                if (ControllerDisconnectedEvent != null) ControllerDisconnectedEvent(new ControllerStatusChangedEventArgs(joystick.name, joystick.id, ControllerType.Joystick));
            }

            public bool GetAnyButton() {
                foreach (Player player in players.AllPlayers) {
                    if (player.GetAnyButton()) return true;
                }
                return false;
            }

            public bool GetAnyButtonDown() {
                foreach (Player player in players.AllPlayers) {
                    if (player.GetAnyButtonDown()) return true;
                }
                return false;
            }

            public ControllerType GetLastActiveControllerType() {
                Controller controller = players.GetPlayer(0).controllers.GetLastActiveController();
                return controller != null ? controller.type : ControllerType.Keyboard;
            }
        }

        /// <summary>Saved bindings: each player's keyboard and mouse maps, kept in PlayerPrefs.</summary>
        public class UserDataStore {
            static string Key(Player player) {
                return "Rewired " + player.name;
            }

            /// <summary>A player with saved bindings gets them in place of its keyboard and mouse maps.</summary>
            public void Load() {
                foreach (Player player in players.AllPlayers) {
                    if (!PlayerPrefs.HasKey(Key(player))) continue;
                    Data.PlayerData saved = JsonUtility.FromJson<Data.PlayerData>(PlayerPrefs.GetString(Key(player)));
                    player.controllers.maps.Load(ControllerType.Keyboard, saved.maps);
                    player.controllers.maps.Load(ControllerType.Mouse, saved.maps);
                }
            }

            public void Save() {
                foreach (Player player in players.AllPlayers) {
                    Data.PlayerData data = new Data.PlayerData { id = player.id, maps = player.controllers.maps.Save() };
                    PlayerPrefs.SetString(Key(player), JsonUtility.ToJson(data));
                }
                PlayerPrefs.Save();
            }
        }

        public class TimeHelper {
            public float unscaledTime {
                get { return Time.unscaledTime; }
            }
        }
    }
}
