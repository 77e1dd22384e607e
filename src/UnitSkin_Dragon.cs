/*
 * Applies dragon skin data by copying each sprite field into the renderer of the same name. The
 * renderers cover front and back limbs and wings, body, head, slash effects, weapons and shadow.
 * ChangeSkin stores the data cast to the dragon type and then calls OnSkinChanged, which does the
 * copying only when that cast succeeded.
 */
using UnityEngine;

using Entitas.Unity;
using CatQuest.Data;

public class UnitSkin_Dragon : UnitSkin
{

    /// <summary>
    /// Limb and wing parts mostly come in pairs, where the Back renderer holds the sprite for the
    /// back-facing view.
    /// </summary>
    public SpriteRenderer backLowerArm;
    public SpriteRenderer backLowerArmBack;
    public SpriteRenderer backLowerLeg;
    public SpriteRenderer backLowerLegBack;
    public SpriteRenderer backUpperArm;
    public SpriteRenderer backUpperArmBack;
    public SpriteRenderer backUpperLeg;
    public SpriteRenderer backUpperLegBack;
    public SpriteRenderer backWing;
    public SpriteRenderer backWing2;
    public SpriteRenderer backWing2Back;
    public SpriteRenderer backWing3;
    public SpriteRenderer backWing3Back;
    public SpriteRenderer backWing4;
    public SpriteRenderer backWing4Back;
    public SpriteRenderer backWing5;
    public SpriteRenderer backWing5Back;
    public SpriteRenderer backWingBack;
    public SpriteRenderer body;
    public SpriteRenderer bodyBack;
    public SpriteRenderer frontLowerArm;
    public SpriteRenderer frontLowerArmBack;
    public SpriteRenderer frontLowerLeg;
    public SpriteRenderer frontLowerLegBack;
    public SpriteRenderer frontUpperArm;
    public SpriteRenderer frontUpperArmBack;
    public SpriteRenderer frontUpperLeg;
    public SpriteRenderer frontUpperLegBack;
    public SpriteRenderer frontWing;
    public SpriteRenderer frontWing2;
    public SpriteRenderer frontWing2Back;
    public SpriteRenderer frontWing3;
    public SpriteRenderer frontWing3Back;
    public SpriteRenderer frontWing4;
    public SpriteRenderer frontWing4Back;
    public SpriteRenderer frontWing5;
    public SpriteRenderer frontWing5Back;
    public SpriteRenderer frontWingBack;
    public SpriteRenderer head;
    public SpriteRenderer headBack;
    /// <summary>
    /// Slash effect renderers are skinned along with the body, so effect sprites follow the chosen
    /// skin.
    /// </summary>
    public SpriteRenderer vfxSlash1;
    public SpriteRenderer vfxSlash2;
    public SpriteRenderer vfxSlash3;
    public SpriteRenderer vfxSlash4;
    public SpriteRenderer weapon;
    public SpriteRenderer weapon2;
    public SpriteRenderer weaponBack;
    public SpriteRenderer weaponBack2;
    public SpriteRenderer shadow;

    /// <summary>
    /// Holds the last skin applied; it is null when the last ChangeSkin call received data of
    /// another type.
    /// </summary>
    public UnitSkinData_Dragon data;

    public override void ChangeSkin(UnitSkinData data)
    {
        // Data of any other type becomes null here and is then ignored by OnSkinChanged.
        this.data = data as UnitSkinData_Dragon;
        OnSkinChanged();
    }

    protected override void OnSkinChanged()
    {
        base.OnSkinChanged();

        // Every assigned renderer must be set in the inspector, since each field is written
        // without a null check.
        if (data != null)
        {
            // The assignments follow field order: back limbs and wings first, then body, front
            // limbs and wings, head, effects, weapons and shadow.
            backLowerArm.sprite = data.backLowerArm;
            backLowerArmBack.sprite = data.backLowerArmBack;
            backLowerLeg.sprite = data.backLowerLeg;
            backLowerLegBack.sprite = data.backLowerLegBack;
            backUpperArm.sprite = data.backUpperArm;
            backUpperArmBack.sprite = data.backUpperArmBack;
            backUpperLeg.sprite = data.backUpperLeg;
            backUpperLegBack.sprite = data.backUpperLegBack;
            backWing.sprite = data.backWing;
            backWing2.sprite = data.backWing2;
            backWing2Back.sprite = data.backWing2Back;
            backWing3.sprite = data.backWing3;
            backWing3Back.sprite = data.backWing3Back;
            backWing4.sprite = data.backWing4;
            backWing4Back.sprite = data.backWing4Back;
            backWing5.sprite = data.backWing5;
            backWing5Back.sprite = data.backWing5Back;
            backWingBack.sprite = data.backWingBack;
            body.sprite = data.body;
            bodyBack.sprite = data.bodyBack;
            frontLowerArm.sprite = data.frontLowerArm;
            frontLowerArmBack.sprite = data.frontLowerArmBack;
            frontLowerLeg.sprite = data.frontLowerLeg;
            frontLowerLegBack.sprite = data.frontLowerLegBack;
            frontUpperArm.sprite = data.frontUpperArm;
            frontUpperArmBack.sprite = data.frontUpperArmBack;
            frontUpperLeg.sprite = data.frontUpperLeg;
            frontUpperLegBack.sprite = data.frontUpperLegBack;
            frontWing.sprite = data.frontWing;
            frontWing2.sprite = data.frontWing2;
            frontWing2Back.sprite = data.frontWing2Back;
            frontWing3.sprite = data.frontWing3;
            frontWing3Back.sprite = data.frontWing3Back;
            frontWing4.sprite = data.frontWing4;
            frontWing4Back.sprite = data.frontWing4Back;
            frontWing5.sprite = data.frontWing5;
            frontWing5Back.sprite = data.frontWing5Back;
            frontWingBack.sprite = data.frontWingBack;
            head.sprite = data.head;
            headBack.sprite = data.headBack;
            vfxSlash1.sprite = data.vfxSlash1;
            vfxSlash2.sprite = data.vfxSlash2;
            vfxSlash3.sprite = data.vfxSlash3;
            vfxSlash4.sprite = data.vfxSlash4;
            // The weapon sprites come from the skin data, so a skin change also changes how the
            // weapon looks.
            weapon.sprite = data.weapon;
            weapon2.sprite = data.weapon2;
            weaponBack.sprite = data.weaponBack;
            weaponBack2.sprite = data.weaponBack2;
            shadow.sprite = data.shadow;
        }

    }
}
