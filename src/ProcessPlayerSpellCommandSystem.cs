/*
 * Converts player spell-slot requests into spell commands, using the spells equipped for that
 * player's character. Player 0 uses cat spells when isPlayer1Cat is set and dog spells otherwise;
 * player 1 gets the opposite. Requests with a slot outside 0 to 3, any other player id, or an
 * empty slot are only marked for cleanup. A found spell is issued with its stored data and level.
 */
using Entitas;

public class ProcessPlayerSpellCommandSystem : IExecuteSystem {
  
  private CombatContext combatContext;
  private GameStateContext stateContext;
  
  private IGroup<CombatEntity> entities;
  
  public ProcessPlayerSpellCommandSystem(Contexts contexts) {
    this.combatContext = contexts.combat;
    this.stateContext = contexts.gameState;
    
    entities = combatContext.GetGroup(
      CombatMatcher.AllOf(
        CombatMatcher.Source,
        CombatMatcher.SpellSlot)); 
  }
  
  public void Execute() {
    var equippedSpells = stateContext.equippedSpells;
    
    foreach (var e in entities) {
      int slotIndex = e.spellSlot.value;
      // Valid slots are 0 to 3; anything else is discarded before the equipped arrays are indexed.
      if(slotIndex > 3 || slotIndex < 0) {
        e.markedForCleanup = true;
        continue;
      }
      
      int playerId = e.source.value.playerId.value;
      
      SpellAttained[] spellAttained;
      switch (playerId) {
        case 0: {
          spellAttained = (stateContext.isPlayer1Cat) ? equippedSpells.catSpells : equippedSpells.dogSpells;
        break;
        }
        case 1: {
          spellAttained = (stateContext.isPlayer1Cat) ? equippedSpells.dogSpells : equippedSpells.catSpells;
        break;
        }
        default:
          e.markedForCleanup = true;
          continue;
      }
      
      //Not unlocked spell
      if(spellAttained[slotIndex] == null) {
        e.markedForCleanup = true;
        continue;
      }
      
        Contexts.sharedInstance.combat.CreateSpellCommand(e.source.value, spellAttained[slotIndex].data, spellAttained[slotIndex].level, 0f);
        // Every path through the loop marks the request for cleanup, so each request is handled
        // exactly once.
        e.markedForCleanup = true;
       }
  }
}
