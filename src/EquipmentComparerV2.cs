/*
 * Orders equipment for sorted inventory lists with one of two tie-break chains, picked by the
 * current sort type. Both chains put owned items first, then higher tier, then higher level. The
 * All type breaks the remaining ties by set name and then part type, while every other type uses a
 * combined stat score. Owners are looked up in the shared game state on each comparison, so the
 * order reflects who holds each item when the sort runs. SetSortType switches chains between sorts
 * on the same instance.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;

public class EquipmentComparerV2 : IComparer<Equipment>
{
    EquipmentSortType sortType = EquipmentSortType.Head;

    public EquipmentComparerV2(EquipmentSortType sortType)
    {
        SetSortType(sortType);
    }

    public void SetSortType(EquipmentSortType sortType)
    {
        this.sortType = sortType;
    }

    public int Compare(Equipment eq1, Equipment eq2)
    {
        if (sortType == EquipmentSortType.All)
        {
            return CompareAll(eq1, eq2);
        }
        else
        {
            return ComparePart(eq1, eq2);
        }
    }

    int CompareAll(Equipment eq1, Equipment eq2)
    {
        var ownerComparison = DoOwnerComparison(eq1, eq2);
        if (ownerComparison == 0)
        {
            var tierComparison = DoTierComparison(eq1, eq2);
            if (tierComparison == 0)
            {
                var levelComparison = DoLevelComparison(eq1, eq2);
                if (levelComparison == 0)
                {
                    var setComparison = DoSetComparison(eq1, eq2);
                    if (setComparison == 0)
                    {
                        return DoPartTypeComparison(eq1, eq2);
                    }
                    return setComparison;
                }
                return levelComparison;
            }
            return tierComparison;
        }
        return ownerComparison;
    }

    int ComparePart(Equipment eq1, Equipment eq2)
    {
        var ownerComparison = DoOwnerComparison(eq1, eq2);
        if (ownerComparison == 0)
        {
            var tierComparison = DoTierComparison(eq1, eq2);
            if (tierComparison == 0)
            {
                var levelComparison = DoLevelComparison(eq1, eq2);
                if (levelComparison == 0)
                {
                    return DoStatsComparison(eq1, eq2);
                }
                return levelComparison;
            }
            return tierComparison;
        }
        return ownerComparison;
    }

    int DoPartTypeComparison(Equipment eq1, Equipment eq2)
    {
        // Two weapons compare by weapon type; any other pair compares by part type, so weapon type
        // only separates weapons from each other.
        if (eq1.itemData.partType == EquipmentPartType.Weapon &&
            eq2.itemData.partType == EquipmentPartType.Weapon)
        {
            return eq1.itemData.weaponType.CompareTo(eq2.itemData.weaponType);
        }
        return eq1.itemData.partType.CompareTo(eq2.itemData.partType);
    }

    /// <summary>
    /// Unowned items sort after owned ones, two different owners follow enum order, and equal
    /// owners, including both None, tie. For example, an item held by Cat against an unowned one
    /// returns -1, putting Cat's first.
    /// </summary>
    int DoOwnerComparison(Equipment eq1, Equipment eq2)
    {
        var owner1 = Contexts.sharedInstance.gameState.GetEquipmentOwner(eq1);
        var owner2 = Contexts.sharedInstance.gameState.GetEquipmentOwner(eq2);
        if (owner1 == owner2)
        {
            return 0;
        }
        else if (owner1 == Owner.None)
        {
            return 1;
        }
        else if (owner2 == Owner.None)
        {
            return -1;
        }
        return owner1.CompareTo(owner2);
    }

    int DoTierComparison(Equipment eq1, Equipment eq2)
    {
        // Arguments are reversed so higher tiers come first: with eq1 at tier 3 and eq2 at tier 1,
        // 1.CompareTo(3) is -1, placing eq1 first.
        return eq2.itemData.tier.CompareTo(eq1.itemData.tier);
    }

    int DoLevelComparison(Equipment eq1, Equipment eq2)
    {
        return eq2.level.CompareTo(eq1.level);
    }

    int DoSetComparison(Equipment eq1, Equipment eq2)
    {
        // An ordinal comparison keeps the set order independent of the current culture.
        return String.Compare(eq1.itemData.setName, eq2.itemData.setName, StringComparison.Ordinal);
    }

    int DoStatsComparison(Equipment eq1, Equipment eq2)
    {
        // Health counts at one fifth with integer division: health 50, defence 3, attack 4 and
        // magic 2 score 10+3+4+2=19, while health 9 adds only 1. The comparison is reversed so
        // higher scores sort first.
        int stats1 = eq1.health/5 + eq1.defence + eq1.attack + eq1.magic;
        int stats2 = eq2.health/5 + eq2.defence + eq2.attack + eq2.magic;
        return stats2.CompareTo(stats1);
    }
}
