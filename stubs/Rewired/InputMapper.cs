// Stand-in for Rewired (device input, headless): the rebinding helper. While started it listens for
// the next key the host presses (mouse buttons for a mouse map, other keys for a keyboard map); a key
// already bound in player 0's or the system player's maps is a conflict, answered by the handler.
// Stop ends a listening session and raises StoppedEvent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
    public class InputMapper {
        public enum ConflictResponse {
            Cancel = 0,
            Replace = 1,
            Ignore = 2
        }

        /// <summary>
        /// The stub never reads the ignore, allow and modifier-key options, so setting them changes
        /// nothing here, whereas Rewired applies them when it listens.
        /// </summary>
        public class Options {
            public bool ignoreMouseXAxis;
            public bool ignoreMouseYAxis;
            public bool allowAxes = true;
            public bool allowButtonsOnFullAxisAssignment = true;
            public bool allowKeyboardModifierKeyAsPrimary;
            public float holdDurationToMapKeyboardModifierKeyAsPrimary;
            public bool checkForConflicts = true;
            public bool checkForConflictsWithSystemPlayer;
            public bool checkForConflictsWithSelf = true;
            public ConflictResponse defaultActionWhenConflictFound = ConflictResponse.Replace;
        }

        public class Context {
            public int actionId;
            public ControllerMap controllerMap;
            public AxisRange actionRange;
        }

        /// <summary>The binding that a new input would take, as shown to a conflict handler.</summary>
        public class Assignment {
            public KeyCode keyCode;
            public Pole axisContribution;
            public InputAction action;
            public string elementDisplayName;
        }

        public class InputMappedEventData {
            public ActionElementMap actionElementMap;
        }

        public class ConflictFoundEventData {
            public Assignment assignment;
            public Action<ConflictResponse> responseCallback;
        }

        public class StoppedEventData {
        }

        public Options options { get; } = new Options();
        bool running;
        bool listening;
        Context context;

        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<StoppedEventData> StoppedEvent;

        public bool Start(Context context) {
            this.context = context;
            running = true;
            if (!listening) {
                listening = true;
                EngineLoop.AfterUpdate += Listen;
            }
            return true;
        }

        /// <summary>Once a frame while running: the first key pressed this frame is the new binding.</summary>
        void Listen() {
            if (!running || context == null || context.controllerMap == null) return;
            bool mouse = context.controllerMap.controllerType == ControllerType.Mouse;
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) {
                // Only key and mouse-button presses are heard here, never axes or joystick
                // elements as in Rewired.
                if (key == KeyCode.None || (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse6) != mouse || !Input.GetKeyDown(key)) continue;
                Heard(key);
                return;
            }
        }

        void Heard(KeyCode key) {
            Pole pole = context.actionRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
            List<ActionElementMap> conflicts = options.checkForConflicts ? Bound(key) : new List<ActionElementMap>();
            if (conflicts.Count > 0 && ConflictFoundEvent != null) {
                ConflictResponse response = options.defaultActionWhenConflictFound;
                ConflictFoundEvent(new ConflictFoundEventData {
                    assignment = new Assignment {
                        keyCode = key,
                        axisContribution = pole,
                        action = ReInput.mapping.GetAction(context.actionId),
                        elementDisplayName = key == KeyCode.Mouse0 ? "Left Mouse Button" : key.ToString()
                    },
                    responseCallback = r => response = r
                });
                // The handler must call responseCallback before the event returns: a later answer
                // is ignored here, and the default response stands, whereas Rewired waits for the
                // answer.
                if (response != ConflictResponse.Replace) return;
                foreach (ActionElementMap conflict in conflicts) conflict.controllerMap.DeleteElementMap(conflict.id);
            }
            ActionElementMap mapped;
            context.controllerMap.ReplaceOrCreateElementMap(new ElementAssignment(key, ModifierKeyFlags.None, context.actionId, pole), out mapped);
            if (InputMappedEvent != null) InputMappedEvent(new InputMappedEventData { actionElementMap = mapped });
        }

        /// <summary>The bindings of the key in the maps that options say to check.</summary>
        List<ActionElementMap> Bound(KeyCode key) {
            List<ActionElementMap> found = new List<ActionElementMap>();
            List<Player> players = new List<Player>();
            if (options.checkForConflictsWithSelf) players.Add(ReInput.players.GetPlayer(0));
            if (options.checkForConflictsWithSystemPlayer) players.Add(ReInput.players.GetSystemPlayer());
            ControllerType type = context.controllerMap.controllerType;
            foreach (Player player in players) {
                foreach (ControllerMap map in player.controllers.maps.GetMaps(type, 0)) {
                    foreach (ActionElementMap element in map.AllMaps) {
                        if (element.keyCode == key) found.Add(element);
                    }
                }
            }
            return found;
        }

        public void Stop() {
            if (!running) return;
            running = false;
            if (StoppedEvent != null) StoppedEvent(new StoppedEventData());
        }
    }
}
