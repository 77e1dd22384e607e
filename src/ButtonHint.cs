/*
 * Chooses and displays the input glyph for one Rewired action and player, switching between a
 * console glyph, a gamepad glyph and a keyboard or mouse key. UpdateView resolves the player,
 * which is player 0 unless two-player mode or an override applies. It then picks the last active
 * controller with fallbacks, maps the action id through PS4Utility and hands everything to
 * ShowGlyphHelp. UpdateViewBindings does the same but always reads the keyboard.
 * UpdateViewListening and UpdateViewProhibitedKey drive the PC hint directly for a key-capture
 * flow. Show and Hide set the isHidden flag that every refresh checks first.
 */
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Platforms;
using System.Collections.Generic;
using System;
using Rewired;
using Rewired.Data.Mapping;
using UnityEngine;
using UnityEngine.UI;
using Rewired.Utils.Platforms.Windows;

public class ButtonHint : MonoBehaviour
{
    /// <summary>
    /// Shared buffer filled by each GetElementMapsWithAction query in ShowGlyphHelp.
    /// </summary>
    List<ActionElementMap> results = new List<ActionElementMap>();

    [SerializeField, ActionIdProperty(typeof(RewiredConsts.Player))]
    private int playerId;

    [SerializeField, ActionIdProperty(typeof(RewiredConsts.Action))]
    private int actionId;

    [SerializeField] private ButtonHintPC pcHint;
    [SerializeField] private ButtonHintGamepad gamepadHint;
    [SerializeField] private bool useButtonAEM;

    /// <summary>
    /// When true, keyboard hints for actions whose descriptive name contains Move show the WASD
    /// sprite instead of a single key.
    /// </summary>
    public bool _isInstructions;
    bool isHidden;

    /// <summary>
    /// Only stores the ids; nothing is redrawn until Show, Hide or UpdateView runs.
    /// </summary>
    public void SetValues(int playerId, int actionId, bool isInstructions = false)
    {
        this.playerId = playerId;
        this.actionId = actionId;
        _isInstructions = isInstructions;
    }

    public void Show()
    {
        isHidden = false;
        UpdateView();
    }

    public void Hide()
    {
        isHidden = true;
        UpdateView();
    }
    /// <summary>
    /// Shows the animated empty key sprite on the PC hint while a new key is awaited.
    /// </summary>
    public void UpdateViewListening()
    {
        pcHint.Hide();
        pcHint.SetData(SingletonScriptableObject<ControllerGlyphs>.Instance.keySpriteEmpty, true);
        pcHint.Show();
    }
    /// <summary>
    /// Both fades start at once: the image fades in over 0.2s, and the fade-out waits 0.6s and then
    /// takes 0.2s, so alpha reaches 0 about 0.8s after the call. Completion restores the animated
    /// empty key at full alpha and then invokes the callback.
    /// </summary>
    public void UpdateViewProhibitedKey(Action onCompleteCallback)
    {
        pcHint.Hide();
        var keyInaccessibleSprite = SingletonScriptableObject<ControllerGlyphs>.Instance.keyInaccessibleSprite;
        pcHint.SetData(keyInaccessibleSprite);
        pcHint.image.DOFade(1, 0.2f).SetUpdate(true);
        pcHint.image.DOFade(0, 0.2f).SetDelay(0.6f).SetUpdate(true).OnComplete(() =>
        {
            pcHint.Hide();
            pcHint.SetData(SingletonScriptableObject<ControllerGlyphs>.Instance.keySpriteEmpty, true);
            pcHint.image.DOFade(1, 0).SetUpdate(true);
            pcHint.Show();
            onCompleteCallback();
            onCompleteCallback = null;
        });
        pcHint.Show();
    }
    /// <summary>
    /// Like UpdateView, but it always reads the player's keyboard instead of the last active
    /// controller, still consults the mouse, and never changes this GameObject's active state.
    /// </summary>
    public void UpdateViewBindings(int overridePlayerID = -1, bool isPostiveRange = true)
    {
        var inputContext = Contexts.sharedInstance.input;
        var configContext = Contexts.sharedInstance.config;

        if (inputContext.inputSystemType.value == InputSystemType.Touch || configContext.gameConfig.value.disableButtonHints || isHidden)
        {
            gamepadHint.Hide();
            pcHint.Hide();
            return;
        }

        // Outside two-player mode every hint reads player 0, whatever playerId holds; an
        // overridePlayerID other than -1 wins over both.
        var playerId = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? this.playerId : 0;
        if (overridePlayerID != -1)
        {
            playerId = overridePlayerID;
        }
        Player p = ReInput.players.GetPlayer(playerId);
        Controller keyboard = p.controllers.Keyboard;
        Controller mouse = p.controllers.hasMouse ? p.controllers.Mouse : null;

        // The action id is swapped through PS4Utility before lookup, so the glyph shown can belong
        // to a different action than the serialized actionId.
        var _actionId = PS4Utility.SwapActionIdWithSystemSetting(actionId);
        InputAction action = ReInput.mapping.GetAction(_actionId);

        if (action != null)
            ShowGlyphHelp(p, keyboard, action, isPostiveRange, mouse);
    }

    public void UpdateView(int overridePlayerID = -1, bool isPostiveRange = true)
    {
        // Deactivating the whole object when hidden and also hiding both child hints means a later
        // Show starts with both hints off.
        gameObject.SetActive(!isHidden);
        if (isHidden)
        {
            gamepadHint.Hide();
            pcHint.Hide();
            return;
        }

        var inputContext = Contexts.sharedInstance.input;
        var configContext = Contexts.sharedInstance.config;

        if (inputContext.inputSystemType.value == InputSystemType.Touch || configContext.gameConfig.value.disableButtonHints || isHidden)
        {
            gamepadHint.Hide();
            pcHint.Hide();
            return;
        }

        var playerId = Contexts.sharedInstance.gameState.IsTwoPlayerMode() ? this.playerId : 0;
        if (overridePlayerID != -1)
        {
            playerId = overridePlayerID;
        }
        Player p = ReInput.players.GetPlayer(playerId);
        Controller lastactivecontroller = p.controllers.GetLastActiveController();
        // With no last active controller, the first joystick is used, then the keyboard; with
        // neither, ShowGlyphHelp receives null and hides both hints.
        if (lastactivecontroller == null)
        {
            if (p.controllers.joystickCount > 0)
            {
                lastactivecontroller = p.controllers.Joysticks[0];
            }
            else
            {
                lastactivecontroller = p.controllers.hasKeyboard ? p.controllers.Keyboard : null;
            }
        }
        else if (lastactivecontroller.type == ControllerType.Mouse)
        {
            lastactivecontroller = p.controllers.hasKeyboard ? p.controllers.Keyboard : null;
        }

        Controller mouse = p.controllers.hasMouse ? p.controllers.Mouse : null;

        var _actionId = PS4Utility.SwapActionIdWithSystemSetting(actionId);
        InputAction action = ReInput.mapping.GetAction(_actionId);

        if (action != null)
            ShowGlyphHelp(p, lastactivecontroller, action, isPostiveRange, mouse);
    }

    private void ShowGlyphHelp(Player p, Controller controller, InputAction action, bool isPostiveRange, Controller mouse)
    {
        if (p == null || controller == null || action == null)
        {
            gamepadHint.Hide();
            pcHint.Hide();
            return;
        }

        // fix for ui spell actions not having names
        if (controller.type == ControllerType.Joystick)
        {
            switch (action.descriptiveName)
            {
                case "UISpell1": action = ReInput.mapping.GetAction("UITopLeft"); break;
                case "UISpell2": action = ReInput.mapping.GetAction("UITopRight"); break;
                case "UISpell3": action = ReInput.mapping.GetAction("UIBottomLeft"); break;
                case "UISpell4": action = ReInput.mapping.GetAction("UIBottomRight"); break;
            }
        }

        var platform = Contexts.sharedInstance.config.platform.value;
        var isConsoleMode = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console;
        // Console platforms, and iOS in console input mode, skip the element-map search and ask
        // ControllerGlyphs for a platform glyph by action id. A null glyph returns without hiding
        // either hint, so whatever was shown before stays.
        if (platform == Platform.PS4 || platform == Platform.Switch || platform == Platform.XboxOne || platform == Platform.tvOS || (platform == Platform.iOS && isConsoleMode))
        {
            var glyph = SingletonScriptableObject<ControllerGlyphs>.Instance.GetGlyphForPlatform(platform, action.id, controller);
            if (glyph == null)
            {
                return;
            }
            pcHint.Hide();
            gamepadHint.SetData(glyph);
            gamepadHint.Show();
            return;
        }
        // Up to three passes fill aem, and each later pass overwrites earlier matches: first arrow
        // and Return keys, then all other keys, then mouse bindings. Within a pass the last
        // matching map wins.
        ActionElementMap aem = null;
        results.Clear();
        int numFullPairedMaps = p.controllers.maps.GetElementMapsWithAction(controller, action.id, false, results);
        if (numFullPairedMaps > 0)
        {
            foreach (var m in results)
            {
                // With isPostiveRange true only maps contributing Positive are kept; with false
                // only the others.
                if ((m.axisContribution == Pole.Positive) == isPostiveRange)
                {
                    if (m.keyCode == KeyCode.DownArrow || m.keyCode == KeyCode.UpArrow || m.keyCode == KeyCode.LeftArrow || m.keyCode == KeyCode.RightArrow || m.keyCode == KeyCode.Return)
                    {
                        aem = m;
                    }
                }
            }
        }
        // Example: an action bound to both Return and Space takes Return in the first pass, and
        // this pass replaces it with Space, so the hint reads SPC.
        numFullPairedMaps = p.controllers.maps.GetElementMapsWithAction(controller, action.id, false, results);
        if (numFullPairedMaps > 0)
        {
            foreach (var m in results)
            {
                if ((m.axisContribution == Pole.Positive) == isPostiveRange)
                {
                    if (m.keyCode != KeyCode.DownArrow && m.keyCode != KeyCode.UpArrow && m.keyCode != KeyCode.LeftArrow && m.keyCode != KeyCode.RightArrow && m.keyCode != KeyCode.Return)
                    {
                        aem = m;
                    }
                }
            }
        }

        // Mouse bindings are checked last and win over any keyboard match; joysticks skip this
        // pass.
        if(controller.type != ControllerType.Joystick)
        {
            numFullPairedMaps = p.controllers.maps.GetElementMapsWithAction(mouse, action.id, false, results);
            if (numFullPairedMaps > 0)
            {
                foreach (var m in results)
                {
                    if ((m.axisContribution == Pole.Positive) == isPostiveRange)
                    {
                        aem = m;
                    }
                }
            }
        }

        // No matching binding shows a blank key with empty text instead of hiding the hint.
        if(aem == null)
        {
            gamepadHint.Hide();
            pcHint.SetData("");
            pcHint.Show();
            return;
        }
     
        // Only the Keyboard and Joystick controller types draw a hint from aem; any other type
        // leaves both hints as they were.
        if (controller.type == ControllerType.Keyboard)
        {
            pcHint.Hide();
            gamepadHint.Hide();
            if (_isInstructions && action.descriptiveName.Contains("Move"))
            {
                Sprite NewSprite = SingletonScriptableObject<ControllerGlyphs>.Instance.WASDSprite;
                pcHint.SetData(NewSprite);
            }
            else
            {
                pcHint.SetData(aem);
            }
            pcHint.Show();
        }

       if (controller.type == ControllerType.Joystick)
        {
            pcHint.Hide();
            gamepadHint.Hide();
            // Gamepad glyphs are looked up by hardware type, element id and axis range. If none
            // exists, both hints stay hidden by the lines above.
            var glyph = SingletonScriptableObject<ControllerGlyphs>.Instance.GetGlyph(((Controller)controller as Joystick).hardwareTypeGuid, aem.elementIdentifierId, aem.axisRange);
            if (glyph == null)
            {
                return;
            }

            gamepadHint.SetData(glyph);
            gamepadHint.Show();
        }
    }
}
