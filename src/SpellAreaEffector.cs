/*
 * Sets the attached point effector's force from a spell's pull effect, scaled by spell level.
 */
using UnityEngine;
using CatQuest.Data;

[RequireComponent(typeof(PointEffector2D))]
public class SpellAreaEffector : MonoBehaviour {

    public void Init(CombatEntity spellEntity) {
        var spellLevel = spellEntity.spellLevel.value;
        var instantEffects = spellEntity.spellData.data.instantEffects;
        var pointEffector = GetComponent<PointEffector2D>();

        foreach (var ie in instantEffects) {
            switch (ie.effectType) {
                case SpellEffectType.Pull:
                    // Negative force pulls inward; value 5 with 2 per level at level 3 gives -(5 +
                    // 2*2) = -9. The first pull effect found wins.
                    pointEffector.forceMagnitude = -(ie.value + ((spellLevel -1) * ie.valuePerLevel));
                    return;
            }
        }
    }

}
