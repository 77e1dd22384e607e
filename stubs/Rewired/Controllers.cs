// Stand-in for Rewired (device input, headless): controllers.
using System;
using System.Collections.Generic;

namespace Rewired {
    public class Controller {
        public int id { get; internal set; }
        public string name { get; internal set; }
        public ControllerType type { get; internal set; }
        public Guid hardwareTypeGuid { get; internal set; }
        public bool enabled { get; set; } = true;

        internal Controller(ControllerType type, int id, string name) {
            this.type = type;
            this.id = id;
            this.name = name;
        }
    }

    public class Keyboard : Controller {
        internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard") { }
    }

    public class Mouse : Controller {
        /// <summary>Unscaled time of the last mouse movement; set by the host.</summary>
        internal float lastTimeAnyAxisChanged = float.MinValue;

        internal Mouse() : base(ControllerType.Mouse, 0, "Mouse") { }

        public float GetLastTimeAnyAxisChanged() {
            return lastTimeAnyAxisChanged;
        }
    }

    /// <summary>A game pad. None is connected unless the host adds one (ReInput.controllers.AddJoystick).</summary>
    public class Joystick : Controller {
        public bool supportsVibration { get; internal set; }
        public int vibrationMotorCount { get; internal set; }
        public CalibrationMap calibrationMap { get; } = new CalibrationMap();

        internal Joystick(int id, string name, Guid hardwareTypeGuid) : base(ControllerType.Joystick, id, name) {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }

        /// <summary>
        /// Vibration is ignored in this stub: the body is empty, while Rewired sends these levels
        /// and durations to the pad's motors.
        /// </summary>
        public void SetVibration(float leftMotorLevel, float rightMotorLevel, float leftMotorDuration, float rightMotorDuration) {
        }

        /// <summary>
        /// Ignored here as well; in Rewired this overload drives a single motor by its index.
        /// </summary>
        public void SetVibration(int motorIndex, float motorLevel, float duration) {
        }
    }

    public class CalibrationMap {
        readonly Dictionary<int, AxisCalibration> axes = new Dictionary<int, AxisCalibration>();

        public AxisCalibration GetAxis(int index) {
            AxisCalibration axis;
            if (!axes.TryGetValue(index, out axis)) {
                axis = new AxisCalibration();
                axes[index] = axis;
            }
            return axis;
        }
    }

    public class AxisCalibration {
        public float deadZone { get; set; }
    }

    public class ControllerStatusChangedEventArgs : EventArgs {
        public string name { get; private set; }
        public int controllerId { get; private set; }
        public ControllerType controllerType { get; private set; }

        internal ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType) {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }
    }
}
