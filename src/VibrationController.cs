/*
 * Drives controller rumble through Rewired. Callers pass a player id, a PlayerCharacter or an
 * Owner, and the last two are turned into a Rewired player id. The light or medium level and
 * duration then go to Rumble, which starts one coroutine per joystick of that player. The
 * coroutine waits until the end of the frame and sets the motors if the joystick supports
 * vibration. Nothing rumbles when the player is not playing or saved settings turn rumble off.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;
using UnityEngine.Video;
using GameStates;
using Entitas;
using DG.Tweening;
using GameStates.Data;
using CatQuest;
using DG.Tweening.Core;
using RalraRo;
using RalraRo.Core;
using CatQuest.Audio;
using Manager;
using QuestSystem.Data;
using CatQuest.Gameplay;
using Rewired.Interfaces;

public class VibrationController : SingletonMonoBehaviour<VibrationController>
{
    /// <summary>
    /// Levels are motor strengths on Rewired's 0 to 1 scale, and durations are seconds.
    /// </summary>
    private const float lightLevel = .1f;
    private const float lightDuration = .1f;
    private const float mediumLevel = .15f;
    private const float mediumDuration = .15f;
    
    /// <summary>
    /// Single-player always maps to player 0; otherwise the cat goes to player 0 when isPlayer1Cat
    /// is set, else to 1, and any other owner takes the opposite id.
    /// </summary>
    private int GetPlayerId(Owner owner)
    {
        int rewiredPlayerID = 0;

        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            rewiredPlayerID = 0;
        }
        else if (owner == Owner.Cat)
        {
            rewiredPlayerID =
                Contexts.sharedInstance.gameState.isPlayer1Cat ? 0 : 1;
        }
        else
        {
            rewiredPlayerID =
                Contexts.sharedInstance.gameState.isPlayer1Cat ? 1 : 0;
        }

        return rewiredPlayerID;
    }
    
    /// <summary>
    /// Same mapping as the Owner overload, keyed on PlayerCharacter.
    /// </summary>
    private int GetPlayerId(PlayerCharacter character)
    {
        int rewiredPlayerID = 0;
        
        if (Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            rewiredPlayerID = 0;
        }
        else if (character == PlayerCharacter.Cat)
        {
            rewiredPlayerID =
                Contexts.sharedInstance.gameState.isPlayer1Cat ? 0 : 1;
        }
        else
        {
            rewiredPlayerID =
                Contexts.sharedInstance.gameState.isPlayer1Cat ? 1 : 0;
        }

        return rewiredPlayerID;
    }

    private void Rumble(Player player, float level, float duration)
    {
        // Rumble proceeds when no settings are saved; only a saved setting with rumble off stops
        // it.
        if(Contexts.sharedInstance.framework.hasSavedSettings && !Contexts.sharedInstance.framework.savedSettings.value.rumble)
            return;
        
        foreach(Joystick joystick in player.controllers.Joysticks)
        {
            // Do not remove the StartCoroutine. Use it instead of direct call. Otherwise, it will not rumble.
            StartCoroutine(RumbleCoroutine(joystick, level, duration));
        }
    }

    public void LightRumble(int playerId)
    {
        Player player = ReInput.players.GetPlayer(playerId);

        // Rumble runs only for a Rewired player whose isPlaying flag is set.
        if (player.isPlaying)
        {
            Rumble(player, lightLevel, lightDuration);
        }
    }
    
    public void MediumRumble(int playerId)
    {
        Player player = ReInput.players.GetPlayer(playerId);

        if (player.isPlaying)
        {
            Rumble(player, mediumLevel, mediumDuration);
        }
    }
    
    public void LightRumble(PlayerCharacter playerCharacter)
    {
        int playerId = GetPlayerId(playerCharacter);
        LightRumble(playerId);
    }
    
    public void MediumRumble(PlayerCharacter playerCharacter)
    {
        int playerId = GetPlayerId(playerCharacter);
        MediumRumble(playerId);
    }
    
    public void LightRumble(Owner owner)
    {
        int playerId = GetPlayerId(owner);
        LightRumble(playerId);
    }
    
    public void MediumRumble(Owner owner)
    {
        int playerId = GetPlayerId(owner);
        MediumRumble(playerId);
    }

    IEnumerator RumbleCoroutine(Joystick joystick, float level, float duration)
    {
        // This seems to fix "vibration/rumble only working once per several plays"
        yield return new WaitForEndOfFrame();

        if (joystick.supportsVibration)
        {
            // Two or more motors get the same level and duration, while a single motor is
            // addressed by index 0.
            if (joystick.vibrationMotorCount > 1)
            {
                // Set both motors to full vibration for duration seconds
                joystick.SetVibration(level, level, duration, duration);
            }
            else if (joystick.vibrationMotorCount > 0)
            {
                // Set just the first motor to full vibration for duration seconds
                joystick.SetVibration(0, level, duration);
            }
        }

        yield return null;
    }
}
