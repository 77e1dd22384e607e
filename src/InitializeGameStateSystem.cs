/*
 * Sets each unique game-state component to its starting value and creates lookup entities for
 * keys, portals and chests. Game mode, difficulty and the saved game are set only when absent, so
 * values chosen before this runs are kept. The new-game-plus level and mew-game data are set only
 * when those modes are off. Gold, level, inventory, equipped slots and the remaining components
 * always start from fixed defaults.
 */
using System;
using System.Collections.Generic;
using CatQuest;
using CatQuest.Data;
using CQU.Flow;
using Entitas;
using UnityEngine;

public class InitializeGameStateSystem : IInitializeSystem
{
  readonly FrameworkContext frameworkContext;
  readonly GameStateContext gameStateContext;
  readonly ConfigContext configContext;

  public InitializeGameStateSystem (Contexts contexts)
  {
    frameworkContext = contexts.framework;
    gameStateContext = contexts.gameState;
    configContext = contexts.config;
  }

  public void Initialize ()
  {
    // A mode set before initialization, such as two player, is kept.
    if (!gameStateContext.hasGameMode)
    {
      gameStateContext.SetGameMode (GameMode.SinglePlayer);
    }

    // Saved Game
    if (!gameStateContext.hasSavedGame)
    {
      // An existing save at the first slot path is loaded; otherwise a new SavedGame for that path
      // is created.
      SavedGame savedGame = null;

      if (SavedGame.HasSavedGame(Constants.Paths.SavedGame1))
      {
        savedGame = SavedGame.Load(Constants.Paths.SavedGame1);
      }
      else
      {
        savedGame = new SavedGame(Constants.Paths.SavedGame1);
      }

      gameStateContext.SetSavedGame(savedGame);
    }

    gameStateContext.SetPortalIndex(new Dictionary<PortalID, PortalTrigger> ());

    // Flags
    gameStateContext.SetGameStateFlags (GameStateFlags.None);

    gameStateContext.SetGameOver (false);

    // Shop
    gameStateContext.SetGold (0);
    gameStateContext.SetLevel (1);
    gameStateContext.SetExperience (0);
    gameStateContext.SetCheckpoint (Vector3.zero, Vector3.zero, false);

    // Inventory
    gameStateContext.isPlayer1Cat = true;
    gameStateContext.SetInventory (new List<ItemData> ());

    // Three equipment slots for each of the two characters, filled with empty EquippedItem objects
    // rather than null.
    gameStateContext.SetEquippedItems (
      new EquippedItem[] { new EquippedItem (), new EquippedItem (), new EquippedItem () },
      new EquippedItem[] { new EquippedItem (), new EquippedItem (), new EquippedItem () }
    );

    gameStateContext.SetEquipmentList (new List<Equipment> ());

    // Spell slots start as four nulls per character, and the spell lookups skip nulls.
    gameStateContext.SetEquippedSpells (new SpellAttained[4], new SpellAttained[4]);
    gameStateContext.SetSpellsAttainedList (new List<SpellAttained> ());

    gameStateContext.SetCurrentQuest (null);
    gameStateContext.SetNextQuest (null);

    gameStateContext.SetEnvironment (CQ2.Environment.Grassland);

    gameStateContext.SetPause (PauseFlags.None);

    // Creates one entity per KeyID, none of them marked obtained until CreateAddKeyCommand runs.
    InitializeKeyIDs ();

    gameStateContext.SetRoyalArtsFlags (RoyalArtsFlags.None);
    gameStateContext.isFlying = false;
    gameStateContext.isFriendlyReviveEffect = false;
    gameStateContext.SetDungeonsCleared (0);

    // An active new game plus keeps its level; otherwise the level starts at 0.
    if (!gameStateContext.isNewGamePlus)
    {
      gameStateContext.SetNewGamePlusLevel (0);
    }

    if (!gameStateContext.isMewGame)
    {
      gameStateContext.SetMewGameFlags (MewGameFlags.None);
      gameStateContext.SetMewGameInfo (new MewGameInfo ());
    }

    if (!gameStateContext.hasGameDifficulty)
    {
      gameStateContext.SetGameDifficulty (GameDifficulty.Normal);
    }

    InitializeChestIDs ();
    InitializePortalIDs ();
  }

  private void InitializeKeyIDs ()
  {
    foreach (var keyID in KeyDatabase.Instance.entries)
    {
      gameStateContext.CreateEntity ().AddKeyID (keyID);
    }
  }

  private void InitializePortalIDs ()
  {
    foreach (var portalID in PortalIDDatabase.Instance.entries)
    {
      gameStateContext.CreateEntity ().AddPortalID (portalID);
    }
  }

  private void InitializeChestIDs ()
  {
    foreach (var triggerID in TriggerDatabase.Instance.entries)
    {
      // Only triggers whose names begin with Chest or MonsterChest get a ChestID entity. The
      // ordinal comparison makes the match case-sensitive.
      if (triggerID.name.StartsWith ("Chest", StringComparison.Ordinal) ||
          triggerID.name.StartsWith ("MonsterChest", StringComparison.Ordinal))
      {
        gameStateContext.CreateEntity ().AddChestID (triggerID);
      }
    }
  }
}
