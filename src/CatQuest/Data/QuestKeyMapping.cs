using System;

namespace CatQuest.Data
{
    /// <summary>
    /// Keys a completed quest grants, used to patch older saves.
    /// </summary>
    public class QuestKeyMapping : SingletonScriptableObject<QuestKeyMapping>
    {
        [Serializable]
        public class Map
        {
            public QuestID quest;
            public KeyID[] keys;
        }

        public Map[] maps = new Map[0];

        /// <summary>
        /// Finds the mapping of a quest, matched by Guid.
        /// </summary>
        public bool TryFindMapping(QuestID quest, out Map map)
        {
            foreach (Map m in maps)
            {
                if (m.quest != null && quest != null && m.quest.Guid == quest.Guid)
                {
                    map = m;
                    return true;
                }
            }

            map = null;
            return false;
        }
    }
}
