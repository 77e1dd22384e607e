/*
 * Holds a skill's rage and level; a level above zero counts as learned.
 */
using UnityEngine;

public class Skill
{
    public int rage; 
    public int level;

    public bool isLearned
    {
        get
        {
            return level > 0;
        }
    }
}
