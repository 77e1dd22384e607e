/*
 * Copies sprites onto a humanoid's renderers for one equipment slot at a time: helmet, armor or
 * weapon. Each method takes the equipment skin, the unit's naked skin and the target renderers. A
 * null equipment skin restores every renderer the method touches from the naked skin. Otherwise
 * the equipment supplies its own parts, and its hide flags decide whether naked ears, hair or legs
 * stay visible or are set to null.
 */
using UnityEngine;
using CatQuest.Data;

public static class SkinUtils
{
    /// <summary>
    /// With a helmet, headgear comes from the equipment, while ears and hair keep the naked sprites
    /// unless hideEars or hideHair clears them; the two flags act independently.
    /// </summary>
    public static void SetHelmetSkin(EquipmentSkinData equipmentSkin, UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin)
    {
        if (equipmentSkin == null) 
        {
            targetSkin.headgearFront.sprite = nakedSkin.headgearFront;
            targetSkin.headgearBack.sprite = nakedSkin.headgearBack;
            targetSkin.earLeftFront.sprite = nakedSkin.earLeftFront;
            targetSkin.earLeftBack.sprite = nakedSkin.earLeftBack;
            targetSkin.earRightFront.sprite = nakedSkin.earRightFront;
            targetSkin.earRightBack.sprite = nakedSkin.earRightBack;
            targetSkin.hair1.sprite = nakedSkin.hair1;
            targetSkin.hair2.sprite = nakedSkin.hair2;
            targetSkin.hair3.sprite = nakedSkin.hair3;
            targetSkin.hair4.sprite = nakedSkin.hair4;
            return;
        }

        targetSkin.headgearFront.sprite = equipmentSkin.headgearFront;
        targetSkin.headgearBack.sprite = equipmentSkin.headgearBack;
        targetSkin.earLeftFront.sprite = equipmentSkin.hideEars ? null : nakedSkin.earLeftFront;
        targetSkin.earLeftBack.sprite = equipmentSkin.hideEars ? null : nakedSkin.earLeftBack;
        targetSkin.earRightFront.sprite = equipmentSkin.hideEars ? null : nakedSkin.earRightFront;
        targetSkin.earRightBack.sprite = equipmentSkin.hideEars ? null : nakedSkin.earRightBack;
        targetSkin.hair1.sprite = equipmentSkin.hideHair ? null : nakedSkin.hair1;
        targetSkin.hair2.sprite = equipmentSkin.hideHair ? null : nakedSkin.hair2;
        targetSkin.hair3.sprite = equipmentSkin.hideHair ? null : nakedSkin.hair3;
        targetSkin.hair4.sprite = equipmentSkin.hideHair ? null : nakedSkin.hair4;
    }

    /// <summary>
    /// Armor supplies the body and arm sprites, and each front-arm sprite is written to two
    /// renderers, the Front and Front2 pair, in both the naked and the equipped path. Legs stay
    /// naked unless hideLegs nulls all four.
    /// </summary>
    public static void SetArmorSkin(EquipmentSkinData equipmentSkin, UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin)
    {
        if (equipmentSkin == null)
        {
            targetSkin.bodyFront.sprite = nakedSkin.bodyFront;
            targetSkin.bodyBack.sprite = nakedSkin.bodyBack;
            targetSkin.upperArmFront.sprite = nakedSkin.upperArmFront;
            targetSkin.upperArmFront2.sprite = nakedSkin.upperArmFront;
            targetSkin.lowerArmFront.sprite = nakedSkin.lowerArmFront;
            targetSkin.lowerArmFront2.sprite = nakedSkin.lowerArmFront;
            targetSkin.upperArmBack.sprite = nakedSkin.upperArmBack;
            targetSkin.lowerArmBack.sprite = nakedSkin.lowerArmBack;
            targetSkin.legs1.sprite = nakedSkin.legs1;
            targetSkin.legs2.sprite = nakedSkin.legs2;
            targetSkin.legs3.sprite = nakedSkin.legs3;
            targetSkin.legs4.sprite = nakedSkin.legs4;
            return;
        }

        targetSkin.bodyFront.sprite = equipmentSkin.bodyFront;
        targetSkin.bodyBack.sprite = equipmentSkin.bodyBack;
        targetSkin.upperArmFront.sprite = equipmentSkin.upperArmFront;
        targetSkin.upperArmFront2.sprite = equipmentSkin.upperArmFront;
        targetSkin.lowerArmFront.sprite = equipmentSkin.lowerArmFront;
        targetSkin.lowerArmFront2.sprite = equipmentSkin.lowerArmFront;
        targetSkin.upperArmBack.sprite = equipmentSkin.upperArmBack;
        targetSkin.lowerArmBack.sprite = equipmentSkin.lowerArmBack;
        targetSkin.legs1.sprite = equipmentSkin.hideLegs ? null : nakedSkin.legs1;
        targetSkin.legs2.sprite = equipmentSkin.hideLegs ? null : nakedSkin.legs2;
        targetSkin.legs3.sprite = equipmentSkin.hideLegs ? null : nakedSkin.legs3;
        targetSkin.legs4.sprite = equipmentSkin.hideLegs ? null : nakedSkin.legs4;
    }

    /// <summary>
    /// The naked path fills the short and long renderers from the naked skin's own sprites. With
    /// equipment, a single weapon sprite is used everywhere: isLongWeapon decides whether it goes
    /// into the long or the short weapon and back renderers, and the other pair is nulled. All
    /// three hand renderers receive the sprite in both cases.
    /// </summary>
    public static void SetWeaponSkin(EquipmentSkinData equipmentSkin, UnitSkinData_Humanoid nakedSkin, UnitSkin_Humanoid targetSkin, bool isLongWeapon)
    {
        if (equipmentSkin == null) 
        {
            targetSkin.weapon.sprite = nakedSkin.weapon;
            targetSkin.weaponBack.sprite = nakedSkin.weaponBack;
            targetSkin.weaponHand.sprite = nakedSkin.weaponHand;
            targetSkin.weaponHandBack.sprite = nakedSkin.weaponHandBack;

            targetSkin.weaponLong.sprite = nakedSkin.weaponLong;
            targetSkin.weaponBackLong.sprite = nakedSkin.weaponBackLong;
            targetSkin.weaponHandLong.sprite = nakedSkin.weaponHandLong;
            return;
        }

        if (isLongWeapon) 
        {
            targetSkin.weapon.sprite = null;
            targetSkin.weaponLong.sprite = equipmentSkin.weapon;
            targetSkin.weaponBack.sprite = null;
            targetSkin.weaponBackLong.sprite = equipmentSkin.weapon;
            targetSkin.weaponHand.sprite = equipmentSkin.weapon;
            targetSkin.weaponHandBack.sprite = equipmentSkin.weapon;
            targetSkin.weaponHandLong.sprite = equipmentSkin.weapon;
        }
        else 
        {
            targetSkin.weapon.sprite = equipmentSkin.weapon;
            targetSkin.weaponLong.sprite = null;
            targetSkin.weaponBack.sprite = equipmentSkin.weapon;
            targetSkin.weaponBackLong.sprite = null;
            targetSkin.weaponHand.sprite = equipmentSkin.weapon;
            targetSkin.weaponHandBack.sprite = equipmentSkin.weapon;
            targetSkin.weaponHandLong.sprite = equipmentSkin.weapon;
        }
    }
}
