/*
 * Applies an exp skin to the orb: the main sprite, its shadow and every sparkle renderer take
 * sprites from a SkinData_CollectibleExp.
 */
using CatQuest.Data;
using UnityEngine;

public class SkinnedCollectibleExp : MonoBehaviour
{
    public SpriteRenderer exp;
    public SpriteRenderer shadow;

    public SpriteRenderer[] sparkles;

    public void SetSkin(SkinData skinData)
    {
        // The cast yields null for any other SkinData type.
        var sd = skinData as SkinData_CollectibleExp;
        exp.sprite = sd.exp;
        shadow.sprite = sd.shadow;
        foreach(var s in sparkles) {
            s.sprite = sd.exp_sparkle;
        }
    }
}
