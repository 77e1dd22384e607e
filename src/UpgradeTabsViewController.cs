/*
 * Switches between the equipment and spell groups: Spell shows only the spell group, and any other
 * tab type shows only the equipment group.
 */
using CatQuest;
using UnityEngine;

public class UpgradeTabsViewController : MonoBehaviour
{
    [SerializeField]
    private GameObject equipmentGroup;

    [SerializeField]
    private GameObject spellGroup;

    public void ShowTab(TabType type)
    {
        equipmentGroup.SetActive(type != TabType.Spell);

        if (type != TabType.Spell)
        {
            equipmentGroup.SetActive(true);
            spellGroup.SetActive(false);
        }
        else
        {
            equipmentGroup.SetActive(false);
            spellGroup.SetActive(true);
        }
    }
}
