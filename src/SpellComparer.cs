/*
 * Compares SpellAttained values by returning zero for every pair.
 */
using System.Collections.Generic;

public class SpellComparer : IComparer<SpellAttained>
{
    public int Compare(SpellAttained s1, SpellAttained s2)
    {
        return 0;
    }
}
