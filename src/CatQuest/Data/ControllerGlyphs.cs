/*
 * Finds the button sprite to show for a Rewired input action on a controller, and also offers CSV
 * cell quoting and non-breaking-space helpers for text. GetGlyphForPlatform initializes once on
 * first use, choosing a joystick Guid from the platform and caching its joystick maps for action
 * categories 1 and 2. It then resolves the action to a mapped element and hands the Guid, element
 * id and axis range to GetGlyph. GetGlyph picks the first configured ControllerEntry whose map
 * Guid matches; that entry then picks the GlyphEntry for the element and the sprite for the axis
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Rewired;
using Rewired.Data.Mapping;
using UnityEngine;
using Action = RewiredConsts.Action;

namespace CatQuest.Data
{
    [CreateAssetMenu(fileName = "Assets/Resources/ControllerGlyphs", menuName = "CatQuest/Data/Databases/ControllerGlyphs")]
    public class ControllerGlyphs : SingletonScriptableObject<ControllerGlyphs>
    {
        public Sprite WASDSprite, keySprite, keySpriteLong, lmbSprite, rmbSprite, wmbSprite, wmbUpSprite, wmbDownSprite, keySpriteEmpty, keyInaccessibleSprite,
                      KeyLeftArrowSprite, KeyRightArrowSprite, KeyUpArrowSprite, KeyDownArrowSprite;

        private static readonly string DS4ControllerName = "DUALSHOCK 4 Wireless Controller";
        private static readonly string XboxOneControllerName = "Xbox Wireless Controller";

        /// <summary>
        /// Runs only from the first GetGlyphForPlatform call, so later calls with another platform
        /// keep the maps built here. Unlisted platforms leave joystickGuid at its current value.
        /// </summary>
        private void InitializePlatform(Platform platform)
        {
            switch (platform)
            {
                case Platform.PS4:
                    joystickGuid = PS4ControllerMap.Guid;
                    break;
                case Platform.XboxOne:
                    joystickGuid = XboxControllerMap.Guid;
                    break;
                case Platform.Switch:
                    joystickGuid = SwitchControllerMap.Guid;
                    break;
                case Platform.iOS:
                case Platform.tvOS:
                    joystickGuid = MfiControllerMap.Guid;
                    break;
                case Platform.Android:
                    joystickGuid = Guid.Empty;
                    break;
                default:
                    break;
            }
            
            // Layout 0 maps are fetched ahead of time; GetGlyphForPlatform uses the category 2 map
            // for actions in that category and the category 1 map for all others.
            worldJoystickMap = ReInput.mapping.GetJoystickMapInstance(joystickGuid, 1, 0);
            uiJoystickMap = ReInput.mapping.GetJoystickMapInstance(joystickGuid, 2, 0);

            // Dictionary.Add throws on a repeated key, so each serialized symbol name must be
            // unique.
            appleSFSymbolNameToSpriteMap = new Dictionary<string, Sprite>();
            foreach(var appleSFSymbolNameToSprite in appleSFSymbolNameToSprites)
            {
                appleSFSymbolNameToSpriteMap.Add(appleSFSymbolNameToSprite.name, appleSFSymbolNameToSprite.sprite);
            }

            isInitialized = true;
        }

        private Dictionary<string, Sprite> sfSymbolCache = new Dictionary<string, Sprite>();

        [SerializeField]
        public HardwareJoystickMap PS4ControllerMap;

        [SerializeField]
        public HardwareJoystickMap XboxControllerMap;

        [SerializeField]
        public HardwareJoystickMap SwitchControllerMap;

        [SerializeField]
        public HardwareJoystickMap MfiControllerMap;

        [SerializeField]
        private ControllerEntry[] controllers;

        [SerializeField]
        private int[] MFIElementIDs;

        [SerializeField]
        private int[] PS4ElementIDs;

        [SerializeField]
        private int[] XboxElementIDs;

        [SerializeField]
        private List<AppleSFSymbolNameToSprite> appleSFSymbolNameToSprites;
        private Dictionary<string, Sprite> appleSFSymbolNameToSpriteMap;

        private bool isInitialized = false;
        private Guid joystickGuid;
        private JoystickMap worldJoystickMap, uiJoystickMap;

        public Sprite GetGlyphForPlatform(Platform platform, int actionId, Controller controller)
        {
            if(!isInitialized)
            {
                InitializePlatform(platform);
            }

            var actionCategoryId = ReInput.mapping.GetAction(actionId).categoryId;

            JoystickMap joystickMap;
            // On Switch the map is looked up on every call from the passed controller's hardware
            // Guid, so controller must not be null here. This also overwrites the shared
            // joystickGuid field that later non-Switch calls pass to GetGlyph.
            if(platform == Platform.Switch)
            {
                joystickGuid = controller.hardwareTypeGuid;
                joystickMap = ReInput.mapping.GetJoystickMapInstance(joystickGuid, actionCategoryId, 0);
            }
            else
            {
                joystickMap = (actionCategoryId == 2) ? uiJoystickMap : worldJoystickMap;
            }
            if(joystickMap == null)
                return null;

            // If is movement axis then get the axis map
            ActionElementMap actionElementMap = null;
            // Only these four movement and attack actions try an axis mapping first, so for them
            // an axis binding wins over any button bound to the same action.
            if(actionId == (int)Action.Move_Horizontal || actionId == (int)Action.Move_Vertical || actionId == (int)Action.Attack_Horizontal || actionId == (int)Action.Attack_Vertical)
                actionElementMap = joystickMap.GetFirstAxisMapWithAction(actionId);

            // if not an axis or the axis was not found, find the first element
            if(actionElementMap == null)
                actionElementMap = joystickMap.GetFirstElementMapWithAction(actionId);

            if(actionElementMap == null)
                return null;

            // Passes the joystickGuid field, which holds either the platform Guid or the last
            // Switch controller's hardware Guid.
            return GetGlyph(joystickGuid, actionElementMap.elementIdentifierId, actionElementMap.axisRange);
        }

        /// <summary>
        /// Linear scan of the serialized controllers that skips entries without a joystick map. The
        /// first Guid match decides the result, even when it has no glyph for the element.
        /// </summary>
        public Sprite GetGlyph(Guid joystickGuid, int elementIdentifierId, AxisRange axisRange)
        {

            for(int i = 0; i < controllers.Length; i++)
            {
                if(controllers[i] == null)
                    continue;
                if(controllers[i].joystick == null)
                    continue;
                if(controllers[i].Guid != joystickGuid)
                    continue;

                return controllers[i].GetGlyph(elementIdentifierId, axisRange);

            }

            return null;
        }

        [Serializable]
        private class ControllerEntry
        {
            public HardwareJoystickMap joystick;
            public GlyphEntry[] glyphs;

            /// <summary>
            /// Read through the static guidCache, so each map's Guid is read once and reused
            /// afterwards.
            /// </summary>
            public Guid Guid => GetGuidFromCache(joystick);

            public Sprite GetGlyph(int elementIdentifierId, AxisRange axisRange)
            {
                if(glyphs == null)
                    return null;

                for(int i = 0; i < glyphs.Length; i++)
                {
                    if(glyphs[i] == null)
                        continue;
                    if(glyphs[i].elementIdentifierId != elementIdentifierId)
                        continue;

                    return glyphs[i].GetGlyph(axisRange);
                }

                return null;
            }
        }

        [Serializable]
        private class GlyphEntry
        {
            public int elementIdentifierId;
            public string elementIdentifierName;
            public Sprite glyph;
            public Sprite glyphPos;

            public Sprite glyphNeg;

            /// <summary>
            /// Full always gives the base glyph. A half-axis direction falls back to the base glyph
            /// when its own sprite is unset: for example, Negative with glyphNeg empty returns
            /// glyph. Any other range returns null.
            /// </summary>
            public Sprite GetGlyph(AxisRange axisRange)
            {
                switch(axisRange)
                {
                    case AxisRange.Full:
                        return glyph;
                    case AxisRange.Positive:
                        return glyphPos != null ? glyphPos : glyph;
                    case AxisRange.Negative:
                        return glyphNeg != null ? glyphNeg : glyph;
                    default:
                        return null;
                }
            }
        }

        [Serializable]
        private class AppleSFSymbolNameToSprite
        {
            public string name;
            public Sprite sprite;
        }

        /// <summary>
        /// Undoes the quoting done by StringToCSVCell: it strips one pair of outer quotes, then
        /// turns each doubled quote into one and each literal backslash-n into a newline. For
        /// example, the cell "a ""b""\nc" becomes a "b", a line break, then c.
        /// </summary>
        public static string CSVCellToString(string str)
        {
            StringBuilder sb = new StringBuilder(str);

            // remove surrounding quotes
            if(str.IndexOf('"') == 0 && str.LastIndexOf('"') == str.Length - 1)
            {
                sb.Remove(0, 1);
                sb.Remove(sb.Length - 1, 1);
            }

            sb.Replace("\"\"", "\"");
            sb.Replace("\\n", "\n");

            return sb.ToString();
        }

        /// <summary>
        /// Quotes the cell only when it contains a comma, quote, carriage return or line feed.
        /// Inside the quotes, each quote is doubled and each line feed becomes the two characters
        /// backslash and n, while carriage returns are kept. For example, say "hi" becomes "say
        /// ""hi""", and plain text is returned unchanged.
        /// </summary>
        public static string StringToCSVCell(string str)
        {
            if (str.Contains(",") || str.Contains("\"") || str.Contains("\r") || str.Contains("\n"))
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("\"");

                foreach(char c in str)
                {
                    switch(c)
                    {
                        case '"':
                            sb.Append("\"\"");
                            break;
                        case '\n':
                            sb.Append("\\n");
                            break;
                        default:
                            sb.Append(c);
                            break;
                    }
                }
                sb.Append("\"");

                return sb.ToString();
            }

            return str;
        }

        /// <summary>
        /// Copies the string one char at a time and only changes spaces: a space becomes U+00A0
        /// when the very next char is ; ! : or ?. So "Oui !" becomes Oui, a non-breaking space,
        /// then !. A trailing space, or a space before any other char, is kept.
        /// </summary>
        public static string ConvertNBSP(string str)
        {
            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < str.Length; i++)
            {
                char c = str[i];

                // Push colon, exclaimation, question mark and semi-colon into a non-breaking space if preceded by a space
                if(c == ' ' && i + 1 < str.Length)
                {
                    char nc = str[i + 1];
                    if(nc == ';' || nc == '!' || nc == ':' || nc == '?')
                    {
                        c = '\u00A0';
                    }
                }

                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the ControllerInfo stored for guid, first adding one with empty id and name
        /// lists if it is absent; the passed dictionary is changed in place.
        /// </summary>
        private ControllerInfo GetControllerInfo(ref Dictionary<Guid, ControllerInfo> dict, Guid guid)
        {
            ControllerInfo info;

            if(!dict.TryGetValue(guid, out info))
            {
                info = new ControllerInfo { elementIdentifierIds = new List<int>(), elementIdentifierNames = new List<string>() };
                dict.Add(guid, info);
            }

            return info;
        }

        private static Dictionary<HardwareJoystickMap, Guid> guidCache = new Dictionary<HardwareJoystickMap, Guid>();
        /// <summary>
        /// Shared by every ControllerEntry; a map's Guid is read on first request and cached from
        /// then on.
        /// </summary>
        static Guid GetGuidFromCache(HardwareJoystickMap joystickMap)
        {
            if(guidCache.TryGetValue(joystickMap, out var guid))
                return guid;

            guid = joystickMap.Guid;
            guidCache.Add(joystickMap, guid);
            return guid;
        }

        private class ControllerInfo
        {
            public string controllerName;
            public Guid controllerGUID;
            public List<int> elementIdentifierIds;
            public List<string> elementIdentifierNames;
        }
    }
}
