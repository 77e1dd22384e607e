using UnityEngine;

namespace Rewired {
    /// <summary>
    /// A template for a Flight Pedal.
    /// </summary>
    public interface IFlightPedalsTemplate : IControllerTemplate {

        /// <summary>
        /// Left pedal axis (range: -1 to +1, dead: 0)
        /// 
        /// Element Identifier Info:
        /// Type: Axis
        /// Name: "Left Pedal"
        /// GUID: 9c07cf1c-6abb-48f5-8d19-5ca7993be9bc
        /// Editor Name: Left Pedal
        /// Editor Groups: Axes
        /// HID Usages: Generic Desktop: X (0x30) - None
        /// </summary>
        IControllerTemplateAxis leftPedal { get; }

        /// <summary>
        /// Right pedal axis (range: -1 to +1, dead: 0)
        /// 
        /// Element Identifier Info:
        /// Type: Axis
        /// Name: "Right Pedal"
        /// GUID: 0cccbba6-e12b-45f9-8875-55a2e3fb2ebe
        /// Editor Name: Right Pedal
        /// Editor Groups: Axes
        /// HID Usages: Generic Desktop: Y (0x31) - None
        /// </summary>
        IControllerTemplateAxis rightPedal { get; }

        /// <summary>
        /// Slide axis (range: 0 to 1)
        /// 
        /// Element Identifier Info:
        /// Type: Axis
        /// Name: "Slide"
        /// GUID: 9409e661-29e7-4688-85d7-a1ecdfb66996
        /// Editor Name: Slide
        /// Editor Groups: Axes
        /// HID Usages: Generic Desktop: Slider (0x36) - None
        /// </summary>
        IControllerTemplateAxis slide { get; }
    }
}
