/*
 * Renders a keyboard or mouse hint either as a key sprite with a short label or as a standalone
 * sprite, and toggles its GameObject. Three SetData overloads cover a raw label, a whole sprite
 * with optional StaticAnimation, and an ActionElementMap translated into a label or a special
 * sprite. Except for the animated sprite case, each overload stops the animation and restores
 * native scale before swapping the sprite. Every overload resizes the Image to the new sprite's
 * native size.
 */
using CatQuest.Data;
using DG.Tweening;
using Rewired;
using Rewired.Data.Mapping;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ButtonHintPC : MonoBehaviour
{
    public Image image;
    public TextMeshProUGUI textMesh;

    [SerializeField] StaticAnimation animator;

    void Awake()
    {
        // Falls back to a StaticAnimation on the same GameObject when none is assigned, because
        // every SetData overload calls into it.
        if (!animator)
        {
            animator = GetComponent<StaticAnimation>();
        }
    }

    public void SetData(string buttonText)
    {
        animator.EndAnimation();
        animator.ReturnNativeScale();

        image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.keySprite;
        image.SetNativeSize();
        textMesh.text = buttonText;
    }

    /// <summary>
    /// isAnimated starts the StaticAnimation without resetting scale; otherwise the animation stops
    /// and the native scale is restored. The label is cleared so text from an earlier key hint does
    /// not remain.
    /// </summary>
    public void SetData(Sprite glyph, bool isAnimated = false)
    {
        if (isAnimated)
        {
            animator.StartAnimation();
        }
        else
        {
            animator.EndAnimation();
            animator.ReturnNativeScale();
        }
        image.sprite = glyph;
        image.SetNativeSize();
        textMesh.text = "";
    }

    /// <summary>
    /// Starts from the generic key sprite with a label derived from the key code. Arrow keys swap
    /// in dedicated sprites with no text, and maps from a mouse controller can then override both
    /// by element name.
    /// </summary>
    public void SetData(ActionElementMap aem)
    {
        var keyCode = aem.keyCode;
        var key = keyCode.ToString();

        animator.EndAnimation();
        animator.ReturnNativeScale();
        var text = string.Empty;
        image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.keySprite;
        switch (keyCode)
        {
            case KeyCode.None: text = "NONE"; break;
            case KeyCode.Return: text = "ENT"; break;
            case KeyCode.Escape: text = "ESC"; break;
            case KeyCode.Tab: text = "TAB"; break;
            case KeyCode.Alpha0:
            case KeyCode.Alpha1:
            case KeyCode.Alpha2:
            case KeyCode.Alpha3:
            case KeyCode.Alpha4:
            case KeyCode.Alpha5:
            case KeyCode.Alpha6:
            case KeyCode.Alpha7:
            case KeyCode.Alpha8:
            // Digit keys take the last character of the enum name, so Alpha7 gives "Alpha7" and
            // then "7".
            case KeyCode.Alpha9: text = key.Substring(key.Length - 1); break;
            case KeyCode.Space: text = "SPC"; break;
            case KeyCode.Backspace: text = "BkSp"; break;
            case KeyCode.LeftShift:
            case KeyCode.RightShift: text = "SHFT"; break;
            case KeyCode.LeftControl:
            case KeyCode.RightControl: text = "CTRL"; break;
            case KeyCode.UpArrow:
                text = string.Empty;
                image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.KeyUpArrowSprite;
                break;
            case KeyCode.DownArrow:
                text = string.Empty;
                image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.KeyDownArrowSprite;
                break;
            case KeyCode.RightArrow:
                text = string.Empty;
                image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.KeyRightArrowSprite;
                break;
            case KeyCode.LeftArrow:
                text = string.Empty;
                image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.KeyLeftArrowSprite;
                break;
            case KeyCode.CapsLock: text = "CAPS"; break;
            case KeyCode.BackQuote: text = "~"; break;
            case KeyCode.LeftAlt:
            case KeyCode.RightAlt: text = "ALT"; break;
            case KeyCode.Comma: text = ","; break;
            case KeyCode.Period: text = "."; break;
            case KeyCode.Slash: text = "/"; break;
            case KeyCode.Semicolon: text = ";"; break;
            case KeyCode.Quote: text = "'"; break;
            case KeyCode.LeftBracket: text = "["; break;
            case KeyCode.RightBracket: text = "]"; break;
            case KeyCode.Backslash: text = "\\"; break;
            case KeyCode.Minus: text = "-"; break;
            case KeyCode.Equals: text = "="; break;
            case KeyCode.Insert: text = "INS"; break;
            case KeyCode.Delete: text = "DEL"; break;
            case KeyCode.Home: text = "HOME"; break;
            case KeyCode.End: text = "END"; break;
            case KeyCode.PageUp: text = "PgUp"; break;
            case KeyCode.PageDown: text = "PgDn"; break;
            case KeyCode.ScrollLock: text = "ScLk"; break;
            case KeyCode.Pause: text = "Pause"; break;
            case KeyCode.Numlock: text = "NmLk"; break;
            case KeyCode.KeypadMultiply: text = "*"; break;
            case KeyCode.KeypadMinus: text = "N -"; break;
            case KeyCode.KeypadPlus: text = "N +"; break;
            case KeyCode.KeypadPeriod: text = "N ."; break;
            case KeyCode.Keypad0:
            case KeyCode.Keypad1:
            case KeyCode.Keypad2:
            case KeyCode.Keypad3:
            case KeyCode.Keypad4:
            case KeyCode.Keypad5:
            case KeyCode.Keypad6:
            case KeyCode.Keypad7:
            case KeyCode.Keypad8:
            // Keypad digits are prefixed the same way, so Keypad3 becomes "N 3".
            case KeyCode.Keypad9: text = "N " + key.Substring(key.Length - 1); break;
            case KeyCode.KeypadEnter: text = "N Ent"; break;
            case KeyCode.Clear: text = "CLR"; break;
            case KeyCode.RightCommand:
            case KeyCode.LeftCommand:
                // Command keys read the configured platform; on platforms other than Windows and
                // MacOS the label stays empty.
                Platform platform = Contexts.sharedInstance.config.platform.value;
                if (platform == Platform.Windows)
                {
                    text = "WIN";
                } else if (platform == Platform.MacOS)
                {
                    text = "LCM";
                }
                break;
            // Any other key shows its enum name in capitals, so F5 gives "F5".
            default: text = keyCode.ToString().ToUpper(); break;
        }

        // For mouse maps the element name decides. Buttons and wheel directions with their own
        // sprites replace the key sprite and clear the text, and buttons 4 to 9 keep the key
        // sprite with a label. Any other name keeps what the key switch produced.
        if(aem.controllerMap.controllerType == ControllerType.Mouse)
        {
            switch (aem.elementIdentifierName)
            {
                case "Left Mouse Button":
                    image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.lmbSprite;
                    text = string.Empty;
                    break;
                case "Right Mouse Button":
                    image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.rmbSprite;
                    text = string.Empty;
                    break;
                case "Mouse Button 3":
                    image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.wmbSprite;
                    text = string.Empty;
                    break;
                case "Mouse Wheel Up":
                    image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.wmbUpSprite;
                    text = string.Empty;
                    break;
                case "Mouse Wheel Down":
                    image.sprite = SingletonScriptableObject<ControllerGlyphs>.Instance.wmbDownSprite;
                    text = string.Empty;
                    break;
                case "Mouse Button 4":
                case "Mouse Button 5":
                case "Mouse Button 6":
                case "Mouse Button 7":
                case "Mouse Button 8":
                case "Mouse Button 9":
                    // "Mouse Button 5" ends in "5", giving "MB5".
                    text = "MB" + aem.elementIdentifierName.Substring(aem.elementIdentifierName.Length - 1);
                    break;
            }
        }

        // Resizing happens after every sprite choice so arrow and mouse sprites get their own
        // dimensions.
        image.SetNativeSize();
        textMesh.text = text;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
