// Stand-in for TextMeshPro (TMPro): text components on the UI stand-in's Graphic, with a plain text measure.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { TopLeft, TopRight, Center }

    public class TMP_FontAsset : ScriptableObject
    {
        public List<TMP_FontAsset> fallbackFontAssetTable;
    }

    public class TMP_ColorGradient : ScriptableObject
    {
    }

    public class TMP_TextInfo
    {
        public int characterCount;
    }

    /// <summary>Base text component. Text is not drawn; sizes are measured as fontSize/2 a visible character.</summary>
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        public TMP_FontAsset font;
        public float fontSize = 36f;
        public float characterSpacing;
        public bool isRightToLeftText;
        public bool richText = true;
        public TextAlignmentOptions alignment;
        public int maxVisibleCharacters = 99999;
        public TMP_ColorGradient colorGradientPreset;

        public virtual string text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public void SetText(string sourceText)
        {
            text = sourceText;
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                var c = color;
                c.a = value;
                color = c;
            }
        }

        public float preferredWidth
        {
            get { return GetPreferredValues().x; }
        }

        /// <summary>
        /// Only characterCount is filled here, by counting the characters left after the tags are
        /// stripped. TextMeshPro fills the full layout data.
        /// </summary>
        public TMP_TextInfo GetTextInfo(string text)
        {
            return new TMP_TextInfo { characterCount = VisibleText(text).Length };
        }

        /// <summary>
        /// Empty in this stub, whereas TextMeshPro regenerates the text mesh and text info here.
        /// </summary>
        public void ForceMeshUpdate()
        {
        }

        public Vector2 GetRenderedValues()
        {
            int shown = System.Math.Min(VisibleText(text).Length, maxVisibleCharacters);
            return new Vector2(shown * fontSize * 0.5f, shown > 0 ? fontSize : 0f);
        }

        public Vector2 GetPreferredValues()
        {
            int n = VisibleText(text).Length;
            return new Vector2(n * fontSize * 0.5f, n > 0 ? fontSize : 0f);
        }

        /// <summary>The text without rich-text tags (when richText is on).</summary>
        private string VisibleText(string source)
        {
            if (string.IsNullOrEmpty(source)) return string.Empty;
            if (!richText) return source;
            var sb = new StringBuilder();
            for (int i = 0; i < source.Length; i++)
            {
                if (source[i] == '<')
                {
                    int end = source.IndexOf('>', i);
                    if (end > i)
                    {
                        i = end;
                        continue;
                    }
                }
                sb.Append(source[i]);
            }
            return sb.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TextMeshPro : TMP_Text
    {
        public int sortingLayerID;
    }
}

namespace RTLTMPro
{
    public static class RTLSupport
    {
        /// <summary>Puts right-to-left text in display order (reversed); no glyph shaping.</summary>
        public static string FixRTL(string input, bool fixTextTags, bool preserveNumbers, bool farsi)
        {
            if (input == null) return null;
            var chars = input.ToCharArray();
            System.Array.Reverse(chars);
            return new string(chars);
        }
    }
}
