/*
 * Scene component that, once the scene-enter transition ends, rebuilds game state from the saved
 * game held in the config's restartMewGame component and then requests a change to the main
 * overworld scene. It subscribes on enable and unsubscribes on the first callback, so the restart
 * runs once per enable. The pending restart data is removed from config after it has been applied.
 */
using UnityEngine;
using CatQuest;

public class RestartMewGameScene : MonoBehaviour, ITransitionEnterEndedListener
{
    void OnEnable()
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.AddTransitionEnterEndedListener(this);
    }
    
    public void OnTransitionEnterEnded(FrameworkEntity entity)
    {
        Contexts.sharedInstance.framework.sceneTransitionEntity.RemoveTransitionEnterEndedListener(this);
        
        RestartMewGame();
        
        Contexts.sharedInstance.framework.CreateSceneCommand(
            SceneCommand.Change, 
            Contexts.sharedInstance.config.gameConfig.value.scenes.mainOverworld,
            SingletonScriptableObject<InventoryConfig>.Instance.settingsMenu.cameraTransitionData
        );
    }

    void RestartMewGame()
    {
        SavedGame savedGame = Contexts.sharedInstance.config.restartMewGame.savedGame;
        
        GameStateContext gameState = Contexts.sharedInstance.gameState;
        // Game state is replaced from the save before either helper runs, so both see the restored
        // flags and info.
        gameState.ReplaceSavedGame(savedGame);
        gameState.isMewGame = savedGame.isMewGame;
        gameState.isNewGamePlus = savedGame.isNewGamePlus;
        gameState.ReplaceMewGameFlags(savedGame.mewGameFlags);
        gameState.ReplaceMewGameInfo(new MewGameInfo(Contexts.sharedInstance.config.gameConfig.value.mewGameSettings));
        // New game plus saves keep their level and go through RestartNewGamePlus; all others have
        // their mew game progress cleared.
        if (savedGame.isNewGamePlus)
        {
            gameState.ReplaceNewGamePlusLevel(savedGame.newGamePlusLevel);
            SavedGameHelper.RestartNewGamePlus(savedGame);
        }
        else
        {
            SavedGameHelper.ClearMewGameProgress(savedGame);
        }
        
        Contexts.sharedInstance.config.RemoveRestartMewGame();
    }
}
