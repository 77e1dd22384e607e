/*
 * Applies basic skin data to a unit's front and back body and tail renderers and to its shockwave
 * and shadow renderers.
 */
using UnityEngine;

using Entitas.Unity;
using CatQuest.Data;

public class UnitSkin_Basic : UnitSkin
{

    public SpriteRenderer bodyFront;
    public SpriteRenderer bodyBack;
    public SpriteRenderer tailFront;
    public SpriteRenderer tailBack;
    public SpriteRenderer shockwave;
    public SpriteRenderer shadow;

    public UnitSkinData_Basic data;

    public override void ChangeSkin(UnitSkinData data)
    {
        // A cast that fails leaves data null, so OnSkinChanged leaves the renderers as they were.
        this.data = data as UnitSkinData_Basic;
        OnSkinChanged();
    }

    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        if (data != null)
        {
            // Each renderer takes the data field of the same name, including null sprites.
            bodyFront.sprite = data.bodyFront;
            bodyBack.sprite = data.bodyBack;
            tailFront.sprite = data.tailFront;
            tailBack.sprite = data.tailBack;
            shockwave.sprite = data.shockwave;
            shadow.sprite = data.shadow;
        }
    }
}
