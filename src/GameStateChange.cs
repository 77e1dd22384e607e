/*
 * Defines game-state changes that can be undone, each pairing Apply with an opposite Revert so a
 * list of them can be replayed or rolled back. Key changes flip the obtained marker on the key's
 * own entity through the context extensions. Royal-art changes set or clear bits in the unique
 * royal arts flags and write the result back with Replace, which GameStateChangedSystem reacts to.
 * Each class stores only the value it changes.
 */
using System;
using UnityEngine;
using CatQuest.Data;
using CatQuest;

[Serializable]
public class GameStateAddKeyChange : GameStateChange
{
  KeyID keyID;

  public GameStateAddKeyChange (KeyID keyID)
  {
    this.keyID = keyID;
  }

  /// <summary>
  /// Apply marks the key obtained and Revert clears it. Revert clears the key even if it was
  /// already obtained before this change was recorded.
  /// </summary>
  public override void Apply ()
  {
    Contexts.sharedInstance.gameState.CreateAddKeyCommand (keyID);
  }

  public override void Revert ()
  {
    Contexts.sharedInstance.gameState.CreateRemoveKeyCommand (keyID);
  }

  public override string ToString ()
  {
    return string.Format ("GameStateAddKeyChange KeyID {0}", keyID.name);
  }
}


[Serializable]
public class GameStateRemoveKeyChange : GameStateChange
{
  KeyID keyID;

  public GameStateRemoveKeyChange (KeyID keyID)
  {
    this.keyID = keyID;
  }

  public override void Apply ()
  {
    Contexts.sharedInstance.gameState.CreateRemoveKeyCommand (keyID);
  }

  public override void Revert ()
  {
    Contexts.sharedInstance.gameState.CreateAddKeyCommand (keyID);
  }

  public override string ToString ()
  {
    return string.Format ("GameStateRemoveKeyChange KeyID {0}", keyID.name);
  }
}

[Serializable]
public class GameStateAddRoyalArtChange : GameStateChange
{
  RoyalArtsFlags royalArts;

  public GameStateAddRoyalArtChange (RoyalArtsFlags royalArts)
  {
    this.royalArts = royalArts;
  }

  public override void Apply ()
  {
    var gameState = Contexts.sharedInstance.gameState;
    // The combined flags are written back with ReplaceRoyalArtsFlags, so the component change is
    // seen by reactive systems such as GameStateChangedSystem.
    var newFlag = gameState.royalArtsFlags.value.SetRoyalArtsFlag (royalArts);
    gameState.ReplaceRoyalArtsFlags (newFlag);
    // The achievement check is invoked here directly, and again when GameStateChangedSystem reacts
    // to the replaced flags.
    AchievementSystem.checkAchievement.Invoke (AchievementID.RoyalFur);
  }

  public override void Revert ()
  {
    var gameState = Contexts.sharedInstance.gameState;
    // Revert clears the bits even if they were set before Apply, so the earlier flags are not
    // restored exactly.
    var newFlag = gameState.royalArtsFlags.value.UnsetRoyalArtsFlag (royalArts);
    gameState.ReplaceRoyalArtsFlags (newFlag);
  }

  public override string ToString ()
  {
    return string.Format ("GameStateAddRoyalArtChange RoyalArts {0}", royalArts);
  }
}

[Serializable]
public class GameStateRemoveRoyalArtChange : GameStateChange
{
  RoyalArtsFlags royalArts;

  public GameStateRemoveRoyalArtChange (RoyalArtsFlags royalArts)
  {
    this.royalArts = royalArts;
  }

  public override void Apply ()
  {
    var gameState = Contexts.sharedInstance.gameState;
    // The reverse of GameStateAddRoyalArtChange. No achievement check is invoked directly in
    // either direction, even when Revert sets the bits again.
    var newFlag = gameState.royalArtsFlags.value.UnsetRoyalArtsFlag (royalArts);
    gameState.ReplaceRoyalArtsFlags (newFlag);
  }

  public override void Revert ()
  {
    var gameState = Contexts.sharedInstance.gameState;
    var newFlag = gameState.royalArtsFlags.value.SetRoyalArtsFlag (royalArts);
    gameState.ReplaceRoyalArtsFlags (newFlag);
  }

  public override string ToString ()
  {
    return string.Format ("GameStateRemoveRoyalArtChange RoyalArts {0}", royalArts);
  }
}
