/*
 * Each frame, for entities with a CatnapCommand, starts the die animation, then restores mana,
 * health and defence once that animation has ended, plays a heal sound and a tint flash, and wakes
 * the character. In single-player mode with two or more catnappers, waking waits until all of them
 * have finished; otherwise each one wakes on its own. Enemy HP is reset on each frame that has
 * catnappers, and nothing runs while returning to the title.
 */
using System.Collections.Generic;
using Entitas;

public class CatnapViewSystem : IExecuteSystem
{
    private CombatContext combatContext;
    private GameStateContext gameStateContext;
    private AudioContext audioContext;
    private ConfigContext configContext;
    private GameContext gameContext;

    private IGroup<GameEntity> catnappers;
    private List<GameEntity> entities = new List<GameEntity>();
    
	public CatnapViewSystem(Contexts contexts)
	{
        combatContext = contexts.combat;
        gameStateContext = contexts.gameState;
        audioContext = contexts.audio;
        configContext = contexts.config;
        gameContext = contexts.game;

        catnappers = contexts.game.GetGroup(GameMatcher.CatnapCommand);
    }
    
    public void Execute()
    {
        if(gameStateContext.isReturningToTitle)
        {
            return;
        }

        if(gameStateContext.IsTwoPlayerMode())
        {
            ExecuteTwoPlayer();
        }
        else
        {
            ExecuteSinglePlayer();
        }
    }

    private void ExecuteSinglePlayer()
    {
        catnappers.GetEntities(entities);

        //not fighting, so call the 2 player version
        if(entities.Count < 2)
        {
            // The per-entity path also handles a lone catnapper and the empty case.
            ExecuteTwoPlayer();
            return;
        }

        // Counts, for this frame only, the catnappers whose die animation has ended; it starts
        // again at zero every frame.
        int doneCount = 0;
        foreach(GameEntity e in entities)
        {
            UnitViewController uvc = e.unitViewController.value;

            //kick off the die anim for both, if they haven't already started
            if(!e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimStarted))
            {
                uvc.SetAnimatorState(Constants.AnimatorHash.DieState);
            }

            //wait for one of the characters die anim to finish, then revive both characters
            if(e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded))
            {
                // Mana refills to the mana stat, health to GetMaxHealth and defence to
                // GetMaxDefence. This repeats, with its sound and flash, on every frame the
                // DieAnimEnded flag stays set, because that flag is cleared only in WakePlayer.
                e.ReplaceMana(e.stats.mana.Value);
                e.ReplaceHealth(e.GetMaxHealth());
                int maxDefence = e.GetMaxDefence();
                e.ReplaceDefence(maxDefence);
                doneCount++;
                audioContext.CreateSFX(configContext.gameConfig.value.catnapHeal);
                e.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.catnapHealFlash.color, 0.15f);
            }
        }

        // Example: with two catnappers and only one finished, doneCount is 1, so both stay asleep
        // and the finished one is refilled again next frame; when doneCount reaches 2, both wake
        // together.
        if(doneCount == entities.Count)
        {
            foreach(GameEntity e in entities)
            {
                WakePlayer(e);
            }
        }

        gameContext.ResetAllEnemyHP();
    }

    private void ExecuteTwoPlayer()
    {
        catnappers.GetEntities(entities);

        //no catnappers? can happen when using in on the inn
        if(catnappers.count == 0)
        {
            return;
        }

        foreach(GameEntity e in entities)
        {
            UnitViewController uvc = e.unitViewController.value;
            
            //kick off the die anim for both, if they haven't already started
            if(!e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimStarted))
            {
                uvc.SetAnimatorState(Constants.AnimatorHash.DieState);
            }
            
            //wait for one of the characters die anim to finish, then revive both characters
            if(e.unitFlags.value.HasUnitFlag(UnitFlags.DieAnimEnded))
            {
                e.ReplaceMana(e.stats.mana.Value);
                e.ReplaceHealth(e.GetMaxHealth());
                int maxDefence = e.GetMaxDefence();
                e.ReplaceDefence(maxDefence);

                audioContext.CreateSFX(configContext.gameConfig.value.catnapHeal);
                e.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.catnapHealFlash.color, 0.15f);
                // Here each character wakes as soon as its own animation ends, without waiting for
                // the other.
                WakePlayer(e);
            }
        }

        gameContext.ResetAllEnemyHP();
    }

    /// <summary>
    /// Removing the CatnapCommand takes the entity out of the catnappers group, so it is not
    /// processed on the next frame.
    /// </summary>
    private void WakePlayer(GameEntity e)
    {
        e.unitViewController.value.SetAnimatorState(Constants.AnimatorHash.WakeState);
        e.RemoveCatnapCommand();
        // Clearing DieAnimStarted means a later catnap passes the check above and plays the die
        // state again.
        e.unitFlags.value = e.unitFlags.value.UnsetUnitFlag(UnitFlags.DieAnimStarted | UnitFlags.DieAnimEnded);
    }
}
