/*
 * Groups the game-state systems into one Entitas feature in a fixed order. The first system's
 * Initialize sets the unique components the others read. Reactive systems then run in the order
 * they were added, so a reset is handled before inventory and equipment commands, and pause
 * commands are handled after them.
 */
using UnityEngine;

public class GameStateSystems : Feature
{
  public GameStateSystems (Contexts contexts) : base ()
  {
    Add (new InitializeGameStateSystem (contexts));
    Add (new ResetGameStateSystem (contexts));
    Add (new UpdateGameStateSystem (contexts));
    Add (new AddEquipmentSystem (contexts));
    Add (new UpgradeEquipmentSystem (contexts));
    Add (new RemoveEquipmentSystem (contexts));
    Add (new AddSpellSystem (contexts));
    Add (new RemoveSpellSystem (contexts));
    Add (new UnequipItemSystem (contexts));
    Add (new EquipItemSystem (contexts));
    Add (new UnequipSpellSystem (contexts));
    Add (new EquipSpellSystem (contexts));
    Add (new ProcessPauseCommandSystem (contexts));
    Add (new WaterWalkSystem (contexts));
    Add (new GameOverSystem (contexts));
  }
}
