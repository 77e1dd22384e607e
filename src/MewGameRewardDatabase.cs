/*
 * Resolves Mew Game reward data by reward id. The first lookup of an id scans the entries in
 * order, and every later lookup reads the cached result.
 */
using CatQuest.Data;
using System.Collections.Generic;
using CatQuest;
using CatQuest.Game.MewGame;

[UnityEngine.CreateAssetMenu(menuName = "CatQuest/Data/Databases/MewGameRewards")]
public class MewGameRewardDatabase : BaseDatabase<MewGameRewardDatabase, MewGameRewardItemData>
{
    const string ResultPath = "Assets/CQ2/XNBTemp/Data/MewGameRewards/Items";

    public MewGameRewardItemData GetEntry(MewGameRewardId key)
    {
        MewGameRewardItemData value;

        if (rewardMap.TryGetValue(key, out value))
        {
            return value;
        }
        else
        {
            // Stops at the first match, so with duplicate ids the earliest entry wins. With no
            // match, value keeps the default left by TryGetValue, and that default is what gets
            // cached.
            for (int i = 0, len = entries.Count; i < len; i++)
            {
                if (entries[i].rewardId == key)
                {
                    value = entries[i];
                    break;
                }
            }

            rewardMap.Add(key, value);

            return value;
        }
    }

    Dictionary<MewGameRewardId, MewGameRewardItemData> rewardMap = new Dictionary<MewGameRewardId, MewGameRewardItemData>();
}
