/*
 * Skin over ChestSkinData. Its OnSkinChanged override copies the top, bottom and shadow sprites
 * from skinData into the matching SpriteRenderers.
 */
using UnityEngine;

public class SkinnedChest : Skin<CatQuest.Data.ChestSkinData> {

    public SpriteRenderer top;
    public SpriteRenderer bottom;
    public SpriteRenderer shadow;

    protected override void OnSkinChanged()
    {
        top.sprite = skinData.top;
        bottom.sprite = skinData.bottom;
        shadow.sprite = skinData.shadow;
    }
}
