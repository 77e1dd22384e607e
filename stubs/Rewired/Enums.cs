// Stand-in for Rewired (device input, headless): enums, attribute, template interfaces and namespaces.
using System;

namespace Rewired {
    public enum ControllerType {
        Keyboard = 0,
        Mouse = 1,
        Joystick = 2
    }

    public enum AxisRange {
        Full = 0,
        Positive = 1,
        Negative = 2
    }

    public enum Pole {
        Positive = 0,
        Negative = 1
    }

    public enum ControllerElementType {
        Axis = 0,
        Button = 1
    }

    [Flags]
    public enum ModifierKeyFlags {
        None = 0
    }

    public enum UpdateLoopType {
        Update = 0
    }

    /// <summary>
    /// Kinds of input events sent to the delegates added with Player.AddInputEventDelegate.
    /// JustPressed/JustReleased: the frame the button goes down/up. StillPressed: every later frame it
    /// stays down. LongPressed: every frame it stays down once it has been held for ReInput.longPressSeconds.
    /// StillPressedWhenScreenFocusRestored: never sent headless (the screen never loses focus).
    /// </summary>
    public enum InputActionEventType {
        ButtonJustPressed = 0,
        ButtonJustReleased = 1,
        ButtonLongPressed = 2,
        ButtonStillPressed = 3,
        ButtonStillPressedWhenScreenFocusRestored = 4
    }

    /// <summary>Inspector attribute naming the constants class that lists action or player ids.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ActionIdPropertyAttribute : Attribute {
        public Type Type { get; private set; }

        public ActionIdPropertyAttribute(Type type) {
            Type = type;
        }
    }

    public interface IControllerTemplate {
    }

    public interface IControllerTemplateAxis {
    }
}

namespace Rewired.UI.ControlMapper { internal static class NamespaceMarker { } }
namespace Rewired.ControllerExtensions { internal static class NamespaceMarker { } }
namespace Rewired.Interfaces { internal static class NamespaceMarker { } }
namespace Rewired.Utils.Platforms.Windows { internal static class NamespaceMarker { } }
