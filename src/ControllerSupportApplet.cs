/*
 * A singleton that takes requests to show the controller support applet and that switches between
 * single- and two-player mode. ShowApplet resolves the support type from the current game mode
 * when it is NONE, stores the callback (SetPlayerMode by default) and sets isBlocked. Coroutines
 * store the type one frame later and clear isBlocked a frame after that, so calls that arrive in
 * between are dropped. UnsetLoading clears isLoading in the same delayed way.
 */
using System;
using System.Collections;
using Entitas.Unity;
using Rewired;
using UnityEngine;

public class ControllerSupportApplet : SingletonMonoBehaviour<ControllerSupportApplet>, IUpdateable
{
    public enum ControllerSupportType
    {
        NONE = 0,
        SINGLE_PLAYER = 1,
        TWO_PLAYERS = 2,
        ANY_PLAYERS = 3,
    }

    /// <summary>
    /// IsHandheldController compares against this name with an exact string equality.
    /// </summary>
    private const string HandheldName = "Nintendo Switch Console™";
    
    /// <summary>
    /// ShowApplet writes this flag to its log line.
    /// </summary>
    public bool isAnyButtonPressed;

    // コールバック
    private ControllerSupportCallback callback;
    // タイプ
    private ControllerSupportType type;
    // シーケンス中はAppletを表示できなくするフラグ
    private bool isBlocked;
    /// <summary>
    /// SetLoading and ResetLoading change this flag at once, while UnsetLoading clears it only
    /// after a frame.
    /// </summary>
    private bool isLoading;
    private bool checkControllers;

    public void SetLoading()
    {
        isLoading = true;
    }

    public void UnsetLoading()
    {
        StartCoroutine(SetUnloaded());
    }

    public void ResetLoading()
    {
        isLoading = false;
    }

    public void ShowApplet(ControllerSupportType showType = ControllerSupportType.NONE,
                           ControllerSupportCallback callback = null)
    {
        Debug.Log("Calling ShowApplet");
        Debug.LogFormat("Flags isBlocked={0} isLoading={1} checkControllers={2} isAnyButtonPressed={3}",
            isBlocked,
            isLoading,
            checkControllers,
            isAnyButtonPressed);
        
        bool twoPlayers = Contexts.sharedInstance.gameState.IsTwoPlayerMode();

        if (showType == ControllerSupportType.NONE)
        {
            // Example: when the game state reports two-player mode, NONE becomes TWO_PLAYERS;
            // otherwise it becomes SINGLE_PLAYER.
            showType = twoPlayers ? ControllerSupportType.TWO_PLAYERS : ControllerSupportType.SINGLE_PLAYER;
        }

        Debug.Log(string.Format("[GA][ControllerSupportApplet][DelayShowControllerSupportApplet] : type={0}, block={1}", showType, isBlocked));

        // While the flag is set, the whole call is dropped, including its callback.
        if (!isBlocked)
        {
            isBlocked = true;
            // A null callback falls back to SetPlayerMode.
            this.callback = callback == null ? SetPlayerMode : callback;
            StartCoroutine(SetupControllerSupportApplet(showType));
        }
    }

    public void CheckHandheldController(string controllerName, bool isConnected)
    {
    }

    private bool IsHandheldController(string controllername)
    {
        return HandheldName.Equals(controllername);
    }

    private void SetPlayerMode(int playerCount)
    {
        Debug.Log(string.Format("[GA][ControllerSupportApplet][SetPlayerMode] : playerCount={0}", playerCount));

        // The Rewired player with PlayerId.TheCurator is the second player, and isPlaying is
        // switched on it.
        Player secondPlayer = ReInput.players.GetPlayer((int)PlayerId.TheCurator);
        // Any count other than 2, such as 0, 1 or 3, is treated as single-player.
        if(playerCount == 2)
        {
            secondPlayer.isPlaying = true;
            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.TwoPlayer);
        }
        else
        {
            secondPlayer.isPlaying = false;
            Contexts.sharedInstance.gameState.ReplaceGameMode(GameMode.SinglePlayer);
        }
        
        // The inventory toggle is only updated once the game systems have started, because it is
        // reached through the GUI base entity.
        if(Bootstrap.AreGameSystemsStarted())
        {
            Contexts.sharedInstance.gUI.gUIBase.value.inventoryViewController.UpdateGameModeToggleItem(secondPlayer.isPlaying);
        }
    }

    private IEnumerator SetupControllerSupportApplet(ControllerSupportType type)
    {
        // Waiting one frame here and another in UnblockControllerSupportApplet keeps isBlocked set
        // for at least two frames after ShowApplet.
        yield return null;

        this.type = type;
        StartCoroutine(UnblockControllerSupportApplet());

        yield return null;
    }

    private IEnumerator UnblockControllerSupportApplet()
    {
        yield return null;
        isBlocked = false;
        yield return null;
    }

    private IEnumerator SetUnloaded()
    {
        yield return null;
        isLoading = false;
        yield return null;
    }

    public void DoUpdate()
    {
    }

    public delegate void ControllerSupportCallback(int playerCount);
}
