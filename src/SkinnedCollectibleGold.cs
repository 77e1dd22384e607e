/*
 * Applies a gold skin to the orb: the main sprite, its shadow and every sparkle renderer take
 * sprites from a SkinData_CollectibleGold.
 */
using CatQuest.Data;
using UnityEngine;

public class SkinnedCollectibleGold : MonoBehaviour
{
    public SpriteRenderer gold;
    public SpriteRenderer shadow;

    public SpriteRenderer[] sparkles;

    public void SetSkin(SkinData skinData)
    {
        // The cast yields null for any other SkinData type.
        var sd = skinData as SkinData_CollectibleGold;
        gold.sprite = sd.gold;
        shadow.sprite = sd.shadow;
        foreach(var s in sparkles) {
            s.sprite = sd.gold_sparkle;
        }
    }
}
