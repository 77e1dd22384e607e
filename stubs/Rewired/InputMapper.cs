// Stand-in for Rewired (device input, headless): the rebinding helper. Headless it never hears a
// new key, so it maps nothing; Stop ends a listening session and raises StoppedEvent.
using System;
using UnityEngine;

namespace Rewired {
    public class InputMapper {
        public enum ConflictResponse {
            Cancel = 0,
            Replace = 1,
            Ignore = 2
        }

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

        public event Action<InputMappedEventData> InputMappedEvent;
        public event Action<ConflictFoundEventData> ConflictFoundEvent;
        public event Action<StoppedEventData> StoppedEvent;

        public bool Start(Context context) {
            running = true;
            return true;
        }

        public void Stop() {
            if (!running) return;
            running = false;
            if (StoppedEvent != null) StoppedEvent(new StoppedEventData());
        }
    }
}
