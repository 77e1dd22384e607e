// Stand-in for Rewired (device input, headless): actions, controller maps and element maps.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired {
    public class InputAction {
        public int id { get; internal set; }
        public string name { get; internal set; }
        public string descriptiveName { get; internal set; }
        public int categoryId { get; internal set; }
    }

    /// <summary>One binding: an action on one element (key, mouse button, pad button or axis) of a map.</summary>
    public class ActionElementMap {
        public int id { get; internal set; }
        public int actionId { get; internal set; }
        public Pole axisContribution { get; internal set; }
        public AxisRange axisRange { get; internal set; }
        public ControllerElementType elementType { get; internal set; }
        public int elementIdentifierId { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public ControllerMap controllerMap { get; internal set; }

        public string actionDescriptiveName {
            get {
                InputAction action = ReInput.mapping.GetAction(actionId);
                return action != null ? action.descriptiveName : string.Empty;
            }
        }

        public string elementIdentifierName {
            get { return keyCode != KeyCode.None ? keyCode.ToString() : "Element " + elementIdentifierId; }
        }
    }

    /// <summary>The bindings of one category/layout for one controller of a player.</summary>
    public class ControllerMap {
        static int nextElementMapId = 1;

        readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();

        public ControllerType controllerType { get; internal set; }
        public int controllerId { get; internal set; }
        public int categoryId { get; internal set; }
        public int layoutId { get; internal set; }
        public bool enabled { get; set; } = true;

        internal IEnumerable<ActionElementMap> AllMaps {
            get { return elementMaps; }
        }

        public int buttonMapCount {
            get { return GetButtonMaps().Length; }
        }

        public ActionElementMap GetButtonMap(int index) {
            return GetButtonMaps()[index];
        }

        public ActionElementMap[] GetButtonMaps() {
            return elementMaps.FindAll(m => m.elementType == ControllerElementType.Button).ToArray();
        }

        public bool DeleteElementMap(int elementMapId) {
            return elementMaps.RemoveAll(m => m.id == elementMapId) > 0;
        }

        /// <summary>
        /// Unlike Rewired, this stub ignores the assignment's modifierKeyFlags and always writes a
        /// button binding with a positive range. Any earlier binding with the same action, pole,
        /// element id and key is removed first, so repeating an assignment leaves exactly one
        /// binding.
        /// </summary>
        public bool ReplaceOrCreateElementMap(ElementAssignment assignment, out ActionElementMap result) {
            elementMaps.RemoveAll(m => m.actionId == assignment.actionId && m.axisContribution == assignment.axisContribution
                && m.elementIdentifierId == assignment.elementIdentifierId && m.keyCode == assignment.keyCode);
            result = Add(assignment.actionId, assignment.axisContribution, assignment.elementIdentifierId,
                ControllerElementType.Button, AxisRange.Positive, assignment.keyCode);
            return true;
        }

        /// <summary>
        /// The invert argument is ignored in this stub, whereas Rewired stores it on the new
        /// element map.
        /// </summary>
        public bool CreateElementMap(int actionId, Pole axisContribution, int elementIdentifierId, ControllerElementType elementType, AxisRange axisRange, bool invert) {
            Add(actionId, axisContribution, elementIdentifierId, elementType, axisRange, KeyCode.None);
            return true;
        }

        internal void Clear() {
            elementMaps.Clear();
        }

        internal ActionElementMap Add(int actionId, Pole pole, int elementIdentifierId, ControllerElementType elementType, AxisRange axisRange, KeyCode keyCode) {
            ActionElementMap map = new ActionElementMap {
                id = nextElementMapId++,
                actionId = actionId,
                axisContribution = pole,
                axisRange = axisRange,
                elementType = elementType,
                elementIdentifierId = elementIdentifierId,
                keyCode = keyCode,
                controllerMap = this
            };
            elementMaps.Add(map);
            return map;
        }
    }

    public class JoystickMap : ControllerMap {
        public ActionElementMap GetFirstAxisMapWithAction(int actionId) {
            foreach (ActionElementMap m in AllMaps) {
                if (m.actionId == actionId && m.elementType == ControllerElementType.Axis) return m;
            }
            return null;
        }

        public ActionElementMap GetFirstElementMapWithAction(int actionId) {
            foreach (ActionElementMap m in AllMaps) {
                if (m.actionId == actionId) return m;
            }
            return null;
        }
    }

    /// <summary>A new binding to write into a map: a key, or an element id, for an action and pole.</summary>
    public struct ElementAssignment {
        public KeyCode keyCode;
        public ModifierKeyFlags modifierKeyFlags;
        public int elementIdentifierId;
        public int actionId;
        public Pole axisContribution;

        public ElementAssignment(KeyCode keyCode, ModifierKeyFlags modifierKeyFlags, int actionId, Pole axisContribution) {
            this.keyCode = keyCode;
            this.modifierKeyFlags = modifierKeyFlags;
            this.elementIdentifierId = 0;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
        }

        public ElementAssignment(int elementIdentifierId, int actionId, Pole axisContribution) {
            this.keyCode = KeyCode.None;
            this.modifierKeyFlags = ModifierKeyFlags.None;
            this.elementIdentifierId = elementIdentifierId;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
        }
    }
}

namespace Rewired.Data.Mapping {
    /// <summary>The hardware definition of a pad model; only its Guid is read.</summary>
    [Serializable]
    public class HardwareJoystickMap {
        public string guid = string.Empty;

        public Guid Guid {
            get {
                Guid result;
                return Guid.TryParse(guid, out result) ? result : Guid.Empty;
            }
        }
    }
}
