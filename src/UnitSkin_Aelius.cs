/*
 * Applies Aelius skin data by setting the sprites of the body and eye renderers.
 */
using UnityEngine;

using Entitas.Unity;
using CatQuest.Data;

public class UnitSkin_Aelius : UnitSkin
{
    public SpriteRenderer body;
    public SpriteRenderer eye;

    public UnitSkinData_Aelius data;

    public override void ChangeSkin(UnitSkinData data)
    {
        // Data of any other skin type becomes null, and the sprites then stay as they were.
        this.data = data as UnitSkinData_Aelius;
        OnSkinChanged();
    }

    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        if (data != null)
        {
            body.sprite = data.body;
            eye.sprite = data.eye;
        }
    }
}
