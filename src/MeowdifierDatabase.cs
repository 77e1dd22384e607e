/*
 * Looks up meowdifier data by its flag. The first request for a key scans the database's entries,
 * and the result is memoized in flagMap so later requests for that key skip the scan.
 */
using CatQuest.Data;
using System;
using System.Collections.Generic;
using UnityEngine;
using CatQuest;
using Dependencies.Localization;
using CatQuest.Effects;
using CatQuest.Game.Upgrades;

[CreateAssetMenu(menuName = "CatQuest/Data/Databases/Meowdifiers")]
public class MeowdifierDatabase : BaseDatabase<MeowdifierDatabase, MeowdifierItemData>
{
    const string ResultPath = "Assets/CQ2/XNBTemp/Data/Meowdifiers/Items";

    public MeowdifierItemData GetEntry(MewGameFlags key)
    {
        MeowdifierItemData value;

        if(flagMap.TryGetValue(key, out value))
        {
            return value;
        }
        else
        {
            // If no entry's modType matches, Find yields the default value, and that default is
            // cached too, so later calls return it without searching again.
            value = this.entries.Find(obj => obj.modType.Equals(key));
            flagMap.Add(key, value);
       
            return value;
        }
    }

    Dictionary<MewGameFlags, MeowdifierItemData> flagMap = new Dictionary<MewGameFlags, MeowdifierItemData>();
}
