/*
 * Lets the interactable always trigger, but blocks interaction while a Mew Game is running with
 * its NoUpgrades flag set.
 */
using UnityEngine;
using CatQuest.Location;
using CatQuest.Game.Battle;

public class InteractableAddOn_NoUpgradesCheck : MonoBehaviour, IInteractableAddOn
{
    public bool TriggerCheck()
    {
        return true;
    }

    public bool InteractCheck()
    {
        return !(Contexts.sharedInstance.gameState.isMewGame && Contexts.sharedInstance.gameState.mewGameFlags.value.HasFlag(MewGameFlags.NoUpgrades));
    }
}
