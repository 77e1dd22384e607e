/*
 * Fills three count/total progress counters from the shared game contexts each time this sub-view
 * is about to show. OnBeforeShow runs one update per counter. The dungeon count comes from game
 * state, the side quest count from walking quest entities, and the equipment count from the
 * equipment list's size. The totals after the slash are fixed numbers inside each method.
 */
using UnityEngine;
using Entitas;

public class MetaProgressionCounters : InventorySubViewController
{   
    static readonly string progressionFormatString = "{0}/{1}";
    static readonly string equipmentExceededProgressionFormatString = "<color=#3AE6FF>{0}</color>/{1}";

    [SerializeField] StatIconText dungeonsCounter;
    [SerializeField] StatIconText questsCounter;
    [SerializeField] StatIconText equipmentCounter;

    protected override void OnBeforeShow()
    {
        UpdateCounters();
    }

    void UpdateCounters()
    {
        UpdateDungeonsCounter();
        UpdateSideQuestsCounter();
        UpdateEquipmentCounter();
    }

    void UpdateDungeonsCounter()
    {
        int count = Contexts.sharedInstance.gameState.dungeonsCleared.value;
        dungeonsCounter.SetText(string.Format(progressionFormatString, count, 73));
    }

    void UpdateSideQuestsCounter()
    {
        int count = 0;

        QuestEntity[] questEntities = Contexts.sharedInstance.quest.GetEntities(QuestMatcher.QuestID);
        foreach (QuestEntity quest in questEntities)
        {
            // Only entities that are both side quests and completed are counted. The matcher above
            // means entities without a QuestID are never visited.
            if (quest.questID.value.isSideQuest && quest.isQuestCompleted)
            {
                count += 1;
            }   
        }
        
        questsCounter.SetText(string.Format(progressionFormatString, count, 67));
    }
    
    void UpdateEquipmentCounter()
    {
        int count = Contexts.sharedInstance.gameState.equipmentList.value.Count;
        int limit = 101;

        // Output a rich string if the limit is exceeded
        if (count > limit)
        {
            equipmentCounter.textMesh.richText = true;
            equipmentCounter.SetText(string.Format(equipmentExceededProgressionFormatString, count, limit));
        }
        else
        {
            equipmentCounter.textMesh.richText = false;
            equipmentCounter.SetText(string.Format(progressionFormatString, count, limit));
        }
    }
}
