// Stand-in for Rewired (device input, headless): players. The host sets each action's button/axis
// value (SetButton/SetAxis); once a frame ReInput samples it, so reads and events see a stable
// state for the whole frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
    public class Player {
        readonly Dictionary<int, float> live = new Dictionary<int, float>();
        Dictionary<int, float> current = new Dictionary<int, float>();
        Dictionary<int, float> previous = new Dictionary<int, float>();
        readonly Dictionary<int, float> pressedSince = new Dictionary<int, float>();
        readonly List<EventDelegate> eventDelegates = new List<EventDelegate>();

        public int id { get; private set; }
        public string name { get; private set; }
        public bool isPlaying { get; set; }
        public ControllerHelper controllers { get; private set; }

        internal Player(int id, string name, bool isPlaying, bool hasKeyboardAndMouse) {
            this.id = id;
            this.name = name;
            this.isPlaying = isPlaying;
            controllers = new ControllerHelper(this);
            controllers.hasKeyboard = hasKeyboardAndMouse;
            controllers.hasMouse = hasKeyboardAndMouse;
        }

        /// <summary>Host input: presses (true) or releases (false) the button of an action.</summary>
        internal void SetButton(int actionId, bool pressed) {
            live[actionId] = pressed ? 1f : 0f;
        }

        /// <summary>Host input: sets the axis value (-1..1) of an action; a negative value is its negative button.</summary>
        internal void SetAxis(int actionId, float value) {
            live[actionId] = value;
        }

        static float Value(Dictionary<int, float> state, int actionId) {
            float value;
            return state.TryGetValue(actionId, out value) ? value : 0f;
        }

        public bool GetButton(int actionId) {
            return Value(current, actionId) > 0f;
        }

        public bool GetButtonDown(int actionId) {
            return Value(current, actionId) > 0f && !(Value(previous, actionId) > 0f);
        }

        public bool GetButtonUp(int actionId) {
            return !(Value(current, actionId) > 0f) && Value(previous, actionId) > 0f;
        }

        public bool GetNegativeButtonDown(int actionId) {
            return Value(current, actionId) < 0f && !(Value(previous, actionId) < 0f);
        }

        public bool GetNegativeButtonUp(int actionId) {
            return !(Value(current, actionId) < 0f) && Value(previous, actionId) < 0f;
        }

        public bool GetAnyButtonDown() {
            foreach (int actionId in current.Keys) {
                if (GetButtonDown(actionId)) return true;
            }
            return false;
        }

        internal bool GetAnyButton() {
            foreach (float value in current.Values) {
                if (value > 0f) return true;
            }
            return false;
        }

        public float GetAxis(int actionId) {
            return Value(current, actionId);
        }

        public Vector2 GetAxis2D(int xAxisActionId, int yAxisActionId) {
            return new Vector2(GetAxis(xAxisActionId), GetAxis(yAxisActionId));
        }

        /// <summary>The controllers producing the action now: the player's last active controller, if the action is active.</summary>
        public IList<InputActionSourceData> GetCurrentInputSources(int actionId) {
            List<InputActionSourceData> sources = new List<InputActionSourceData>();
            Controller controller = controllers.GetLastActiveController();
            if (controller != null && Value(current, actionId) != 0f) {
                sources.Add(new InputActionSourceData(controller));
            }
            return sources;
        }

        /// <summary>
        /// The updateLoop argument is ignored in this stub. Every delegate is called from Sample,
        /// whereas Rewired calls it in the update loop it names. An actionId of -1 makes Send match
        /// any action.
        /// </summary>
        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType) {
            eventDelegates.Add(new EventDelegate { callback = callback, eventType = eventType, actionId = -1 });
        }

        /// <summary>
        /// updateLoop is ignored here too, and only events for this actionId reach the callback.
        /// </summary>
        public void AddInputEventDelegate(Action<InputActionEventData> callback, UpdateLoopType updateLoop, InputActionEventType eventType, int actionId) {
            eventDelegates.Add(new EventDelegate { callback = callback, eventType = eventType, actionId = actionId });
        }

        public void RemoveInputEventDelegate(Action<InputActionEventData> callback) {
            eventDelegates.RemoveAll(d => d.callback == callback);
        }

        /// <summary>
        /// Once a frame (ReInput): takes the host's values as this frame's state and sends the
        /// button events of the frame to the delegates.
        /// </summary>
        internal void Sample(float now) {
            Dictionary<int, float> older = previous;
            previous = current;
            current = older;
            current.Clear();
            foreach (KeyValuePair<int, float> pair in live) current[pair.Key] = pair.Value;
            // An action the host leaves unset takes the keys held on the player's enabled keyboard maps.
            if (controllers.hasKeyboard && controllers.Keyboard.enabled) {
                Dictionary<int, float> keys = new Dictionary<int, float>();
                foreach (ControllerMap map in controllers.maps.GetMaps(ControllerType.Keyboard, 0)) {
                    if (!map.enabled) continue;
                    foreach (ActionElementMap element in map.AllMaps) {
                        if (!Input.GetKey(element.keyCode)) continue;
                        keys[element.actionId] = Value(keys, element.actionId) + (element.axisContribution == Pole.Positive ? 1f : -1f);
                    }
                }
                foreach (KeyValuePair<int, float> pair in keys) {
                    if (Value(current, pair.Key) == 0f) current[pair.Key] = Mathf.Clamp(pair.Value, -1f, 1f);
                }
            }

            List<int> actionIds = new List<int>(current.Keys);
            foreach (int actionId in previous.Keys) {
                if (!current.ContainsKey(actionId)) actionIds.Add(actionId);
            }
            actionIds.Sort();

            foreach (int actionId in actionIds) {
                bool down = Value(current, actionId) > 0f;
                bool wasDown = Value(previous, actionId) > 0f;
                if (down && !wasDown) {
                    pressedSince[actionId] = now;
                    Send(actionId, InputActionEventType.ButtonJustPressed);
                } else if (down) {
                    Send(actionId, InputActionEventType.ButtonStillPressed);
                    if (now - pressedSince[actionId] >= ReInput.longPressSeconds) Send(actionId, InputActionEventType.ButtonLongPressed);
                } else if (wasDown) {
                    Send(actionId, InputActionEventType.ButtonJustReleased);
                }
            }
        }

        void Send(int actionId, InputActionEventType eventType) {
            foreach (EventDelegate d in eventDelegates.ToArray()) {
                if (d.eventType != eventType || (d.actionId >= 0 && d.actionId != actionId)) continue;
                d.callback(new InputActionEventData(this, actionId, eventType));
            }
        }

        class EventDelegate {
            public Action<InputActionEventData> callback;
            public InputActionEventType eventType;
            public int actionId;
        }

        public class ControllerHelper {
            readonly Player player;
            readonly List<Joystick> joysticks = new List<Joystick>();

            /// <summary>Host input: the controller the player used last (by default its keyboard, if it has one).</summary>
            internal Controller lastActiveController;

            public bool hasKeyboard { get; set; }
            public bool hasMouse { get; set; }
            public bool excludeFromControllerAutoAssignment { get; set; }
            public MapHelper maps { get; private set; }

            internal ControllerHelper(Player player) {
                this.player = player;
                maps = new MapHelper(player.id);
            }

            public Keyboard Keyboard {
                get { return ReInput.controllers.Keyboard; }
            }

            public Mouse Mouse {
                get { return ReInput.controllers.Mouse; }
            }

            public IList<Joystick> Joysticks {
                get { return joysticks; }
            }

            public int joystickCount {
                get { return joysticks.Count; }
            }

            /// <summary>The last controller used of those the player holds (a pad it does not hold gives it no input).</summary>
            public Controller GetLastActiveController() {
                Joystick joystick = lastActiveController as Joystick;
                if (lastActiveController != null && (joystick == null || joysticks.Contains(joystick))) return lastActiveController;
                return hasKeyboard ? Keyboard : null;
            }

            public void AddController(ControllerType controllerType, int controllerId, bool removeFromOtherPlayers) {
                if (controllerType == ControllerType.Keyboard) hasKeyboard = true;
                else if (controllerType == ControllerType.Mouse) hasMouse = true;
                else {
                    foreach (Joystick joystick in ReInput.controllers.Joysticks) {
                        if (joystick.id == controllerId) AddController(joystick, removeFromOtherPlayers);
                    }
                }
            }

            public void AddController(Joystick joystick, bool removeFromOtherPlayers) {
                if (joystick == null) return;
                if (removeFromOtherPlayers) {
                    foreach (Player other in ReInput.players.AllPlayers) {
                        if (other != player) other.controllers.joysticks.Remove(joystick);
                    }
                }
                if (!joysticks.Contains(joystick)) joysticks.Add(joystick);
            }

            public void ClearControllersOfType(ControllerType controllerType) {
                if (controllerType == ControllerType.Keyboard) hasKeyboard = false;
                else if (controllerType == ControllerType.Mouse) hasMouse = false;
                else joysticks.Clear();
            }
        }

        public class MapHelper {
            readonly List<ControllerMap> maps = new List<ControllerMap>();
            readonly int playerId;

            internal MapHelper(int playerId) {
                this.playerId = playerId;
            }

            ControllerMap Find(ControllerType controllerType, int controllerId, int categoryId, bool create) {
                foreach (ControllerMap map in maps) {
                    if (map.controllerType == controllerType && map.controllerId == controllerId && map.categoryId == categoryId) return map;
                }
                if (!create) return null;
                ControllerMap created = controllerType == ControllerType.Joystick ? new JoystickMap() : new ControllerMap();
                created.controllerType = controllerType;
                created.controllerId = controllerId;
                created.categoryId = categoryId;
                maps.Add(created);
                return created;
            }

            public void SetMapsEnabled(bool state, int categoryId) {
                foreach (ControllerMap map in maps) {
                    if (map.categoryId == categoryId) map.enabled = state;
                }
            }

            public void SetMapsEnabled(bool state, string categoryName) {
                SetMapsEnabled(state, ReInput.mapping.GetMapCategoryId(categoryName));
            }

            public void SetMapsEnabled(bool state, ControllerType controllerType, string categoryName) {
                int categoryId = ReInput.mapping.GetMapCategoryId(categoryName);
                foreach (ControllerMap map in maps) {
                    if (map.controllerType == controllerType && map.categoryId == categoryId) map.enabled = state;
                }
            }

            public void SetAllMapsEnabled(bool state) {
                foreach (ControllerMap map in maps) map.enabled = state;
            }

            public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId) {
                LoadMap(controllerType, controllerId, categoryId, layoutId, true);
            }

            /// <summary>
            /// Unlike Rewired, this stub loads no bindings from the input manager's data. It only
            /// finds or creates the map for that controller and category, then records the layout
            /// id and the enabled flag. A newly created map therefore starts empty until Load or
            /// CreateElementMap fills it.
            /// </summary>
            public void LoadMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId, bool startEnabled) {
                ControllerMap map = Find(controllerType, controllerId, categoryId, true);
                map.layoutId = layoutId;
                map.enabled = startEnabled;
            }

            /// <summary>The maps of that controller type go back to the player's defaults in the input manager's data.</summary>
            public void LoadDefaultMaps(ControllerType controllerType) {
                Load(controllerType, ReInput.DefaultMaps(playerId));
            }

            /// <summary>
            /// The bindings of the given maps of that controller type (id 0) replace the player's: its
            /// maps of that type are emptied, then filled. A map keeps its enabled state.
            /// </summary>
            internal void Load(ControllerType controllerType, List<Data.MapData> data) {
                foreach (ControllerMap map in maps) {
                    if (map.controllerType == controllerType) map.Clear();
                }
                foreach (Data.MapData m in data) {
                    if (m.controllerType != controllerType) continue;
                    ControllerMap map = Find(controllerType, 0, m.categoryId, true);
                    foreach (Data.ElementData e in m.buttons) {
                        map.Add(e.actionId, e.pole, e.elementIdentifierId, ControllerElementType.Button, AxisRange.Positive, e.keyCode);
                    }
                }
            }

            /// <summary>The button bindings of the player's keyboard and mouse maps.</summary>
            internal List<Data.MapData> Save() {
                List<Data.MapData> data = new List<Data.MapData>();
                foreach (ControllerMap map in maps) {
                    if (map.controllerType == ControllerType.Joystick) continue;
                    Data.MapData m = new Data.MapData { controllerType = map.controllerType, categoryId = map.categoryId };
                    foreach (ActionElementMap element in map.GetButtonMaps()) {
                        m.buttons.Add(new Data.ElementData {
                            actionId = element.actionId,
                            keyCode = element.keyCode,
                            elementIdentifierId = element.elementIdentifierId,
                            pole = element.axisContribution
                        });
                    }
                    data.Add(m);
                }
                return data;
            }

            /// <summary>
            /// layoutName is ignored in this stub, and a map is created when none exists for that
            /// controller and category.
            /// </summary>
            public ControllerMap GetMap(ControllerType controllerType, int controllerId, string categoryName, string layoutName) {
                return Find(controllerType, controllerId, ReInput.mapping.GetMapCategoryId(categoryName), true);
            }

            public IEnumerable<ControllerMap> GetMaps(ControllerType controllerType, int controllerId) {
                return maps.FindAll(m => m.controllerType == controllerType && m.controllerId == controllerId);
            }

            public ControllerMap GetFirstMapInCategory(Controller controller, string categoryName) {
                if (controller == null) return null;
                return Find(controller.type, controller.id, ReInput.mapping.GetMapCategoryId(categoryName), true);
            }

            public int GetElementMapsWithAction(Controller controller, int actionId, bool skipDisabledMaps, List<ActionElementMap> results) {
                results.Clear();
                if (controller == null) return 0;
                foreach (ControllerMap map in maps) {
                    if (map.controllerType != controller.type || map.controllerId != controller.id) continue;
                    if (skipDisabledMaps && !map.enabled) continue;
                    foreach (ActionElementMap element in map.AllMaps) {
                        if (element.actionId == actionId) results.Add(element);
                    }
                }
                return results.Count;
            }
        }
    }

    /// <summary>An input event sent to a delegate added with Player.AddInputEventDelegate.</summary>
    public struct InputActionEventData {
        readonly Player player;

        public int playerId { get; private set; }
        public int actionId { get; private set; }
        public InputActionEventType eventType { get; private set; }

        internal InputActionEventData(Player player, int actionId, InputActionEventType eventType) {
            this.player = player;
            playerId = player.id;
            this.actionId = actionId;
            this.eventType = eventType;
        }

        public bool GetButton() {
            return player != null && player.GetButton(actionId);
        }

        public float GetAxis() {
            return player != null ? player.GetAxis(actionId) : 0f;
        }
    }

    /// <summary>A controller currently producing an action.</summary>
    public struct InputActionSourceData {
        public Controller controller { get; private set; }

        public ControllerType controllerType {
            get { return controller.type; }
        }

        internal InputActionSourceData(Controller controller) {
            this.controller = controller;
        }
    }
}
