/*
 * Lookup helpers over a SavedGame: a spell counts as obtained when any attained entry references
 * the same SpellData, and a chest when its trigger ID is in chestsCollected.
 */
using CatQuest.Data;

public static class SavedGameValidator
{
    public static bool IsSpellObtained(SavedGame savedGame, SpellData spellData)
    {
        foreach (SpellAttained spellAttained in savedGame.spellsAttained)
        {
            if (spellAttained.data == spellData)
            {
                return true;
            }
        }

        return false;
    }
    
    public static bool IsChestObtained(SavedGame savedGame, CatQuest.Data.TriggerID chestID)
    {
        return savedGame.chestsCollected.Contains(chestID);
    }
}
