/*
 * Holds one quest's static data and its links to a following quest and to prerequisite quests. The
 * three getters return the stored level and rewards with no calculation.
 */
namespace CatQuest.Data
{
    /// <summary>
    /// Identity and static description of one quest.
    /// </summary>
    public class QuestID : BaseDatabaseEntry
    {
        public string title;
        public bool isMainQuest;
        public bool isSideQuest;
        public int level;
        public int goldReward;
        public int expReward;
        public QuestID nextQuest;
        public QuestID[] prerequisites;

        public int GetLevel()
        {
            return level;
        }

        public int GetGoldReward()
        {
            return goldReward;
        }

        public int GetExpReward()
        {
            return expReward;
        }
    }
}
