/*
 * Drives a humanoid unit skin for a character preview, layering helmet, armor and weapon skins
 * over a stored default through SkinUtils. SetDefaultSkinData must run first: it applies the base
 * skin and keeps it for the later Set calls, which receive null as the default until then.
 */
using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;
using static CatQuest.Data.UnitSkinData_Humanoid;

public class CharacterRenderCamera : MonoBehaviour
{
    [SerializeField] UnitSkin_Humanoid unitSkin;

    UnitSkinData_Humanoid defaultSkinData;

    public void SetDefaultSkinData(UnitSkinData_Humanoid defaultSkinData)
    {
        this.defaultSkinData = defaultSkinData;
        unitSkin.ChangeSkin(defaultSkinData);
    }

    public void SetHelmetSkin(EquipmentSkinData equipmentSkinData)
    {
        SkinUtils.SetHelmetSkin(equipmentSkinData, defaultSkinData, unitSkin);
    }

    public void SetArmorSkin(EquipmentSkinData equipmentSkinData)
    {
        SkinUtils.SetArmorSkin(equipmentSkinData, defaultSkinData, unitSkin);
    }

    public void SetWeaponSkin(EquipmentSkinData equipmentSkinData, bool isLongWeapon)
    {
        SkinUtils.SetWeaponSkin(equipmentSkinData, defaultSkinData, unitSkin, isLongWeapon);
    }

    /// <summary>
    /// Reads exactly indices 0 to 2, so the list needs at least three entries, and each index is
    /// matched against EquipmentPartType values to pick the slot. A null entry passes a null skin
    /// and a short-weapon flag to that slot, as ResetEquip does for all three.
    /// </summary>
    public void Equip(List<Equipment> equippedItems)
    {
        for (int i = 0; i < 3; i++)
        {
            EquipmentSkinData skind = null;
            bool isLongWeapon = false;
            if (equippedItems[i] != null)
            {
                skind = equippedItems[i].itemData.skinData;
                isLongWeapon = equippedItems[i].itemData.isLongWeapon;
            }

            if(i == (int)EquipmentPartType.Body)
            {
                SetArmorSkin(skind);
            }
            else if(i == (int)EquipmentPartType.Head)
            {
                SetHelmetSkin(skind);
            }
            else if (i == (int)EquipmentPartType.Weapon)
            {
                SetWeaponSkin(skind, isLongWeapon);
            }
        }
    }

    public void ResetEquip()
    {
        SetArmorSkin(null);
        SetHelmetSkin(null);
        SetWeaponSkin(null, false);
    }
}
