/*
 * Each frame derives game-state flags and player control from the game entities with player ids 0
 * and 1. It sets or clears CannotInteract, and triggers game over once enough deaths have finished
 * their animation. It then assigns AI control by game mode, and in two-player mode it rebinds
 * player ids to the cat and dog characters.
 */
using Entitas;
using CatQuest.Utilities;

public class UpdateGameStateSystem : IExecuteSystem
{
    readonly GameStateContext gameStateContext;

    public UpdateGameStateSystem(Contexts contexts)
    {
        gameStateContext = contexts.gameState;
    }

    public void Initialize()
    {

    }
            
    public void Execute()
    {
        var gameMode = gameStateContext.gameMode.value;

        var catGameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
        var dogGameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);

        var catCombatEntity = Contexts.sharedInstance.combat.GetEntityWithSensedBy(catGameEntity);
        var dogCombatEntity = Contexts.sharedInstance.combat.GetEntityWithSensedBy(dogGameEntity);

        // Interaction is blocked while either player's combat entity has at least one source in
        // its sensedBy set, for example one source giving a count of 1.
        bool cannotInteract = (catCombatEntity != null && catCombatEntity.sensedBy.sources.Count > 0)
            || (dogCombatEntity != null && dogCombatEntity.sensedBy.sources.Count > 0);

        // A killed player also blocks interaction, even before its death animation ends.
        bool isPlayerDead =  catGameEntity.isKilled || dogGameEntity.isKilled;

        if (cannotInteract || isPlayerDead)
        {
            gameStateContext.gameStateFlags.value |= GameStateFlags.CannotInteract;
        }
        else
        {
            gameStateContext.gameStateFlags.value &= ~GameStateFlags.CannotInteract;
        }

        // Only killed players whose die animation has ended are counted; for example, a dead cat
        // with the animation ended and a living dog gives 1.
        int deathCount = 
            ((catGameEntity.isKilled && catGameEntity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) ? 1 : 0) +
            ((dogGameEntity.isKilled && dogGameEntity.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded)) ? 1 : 0);

        // The gameOver check makes this fire once per game over, and replacing the value triggers
        // GameOverSystem.
        if (!gameStateContext.gameOver.value && deathCount >= GameOverHelper.DeathCountTillGameOver)
        {
            // A life is deducted only while the final quest is not yet completed.
            if (!gameStateContext.savedGame.value.isFinalQuestCompleted)
            {
                GameOverHelper.AddLivesLeftOnNineLives(-1);
            }

            gameStateContext.ReplaceGameOver(true);
        }

        {
            // Single player makes the id 1 entity AI-controlled; two player clears AI on both.
            if (gameMode == GameMode.SinglePlayer)
            {
                catGameEntity.isAIPlayer = false;
                dogGameEntity.isAIPlayer = true;
            }

            if (gameMode == GameMode.TwoPlayer)
            {
                var catPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Cat);
                var dogPlayer = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(PlayerCharacter.Dog);
            
                // If the ids no longer match the characters, they are reassigned so that id 0 is
                // the cat and id 1 is the dog.
                if (catGameEntity!=catPlayer || dogGameEntity!=dogPlayer)
                {
                    catPlayer.RemovePlayerId();
                    dogPlayer.RemovePlayerId();
                    
                    catPlayer.AddPlayerId(0);
                    dogPlayer.AddPlayerId(1);
                    
                    gameStateContext.isPlayer1Cat = true;
                }

                catGameEntity.isAIPlayer = false;
                dogGameEntity.isAIPlayer = false;
            }
        }
    }
}
