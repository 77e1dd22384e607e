/*
 * Before the list is shown, reads the royal arts bitflags from the shared game state and activates
 * each of four views only if its flag is set. If no art is unlocked, the locked image is shown and
 * the label is hidden; if any art is unlocked, the reverse. Nothing happens on hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoyalArtsListViewController : InventorySubViewController
{
    [SerializeField]
    private GameObject label;
    [SerializeField]
    private Image lockedImage;
    [SerializeField]
    private RoyalArtsView pawerRollView;
    [SerializeField]
    private RoyalArtsView pawerSmashView;
    [SerializeField]
    private RoyalArtsView waterWalkView;
    [SerializeField]
    private RoyalArtsView royalSmashView;

    protected override void OnBeforeShow()
    {
        var gameState = Contexts.sharedInstance.gameState;
        var pawerRollFlag = Utils.HasRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.RollAttack);
        pawerRollView.gameObject.SetActive(pawerRollFlag);
        // SetData runs even when the view was just deactivated, so each view holds its art before
        // it is ever enabled.
        pawerRollView.SetData(RoyalArtsFlags.RollAttack);

        var pawerSmashFlag = Utils.HasRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.DashSlash);
        pawerSmashView.gameObject.SetActive(pawerSmashFlag);
        pawerSmashView.SetData(RoyalArtsFlags.DashSlash);

        var waterWalkFlag = Utils.HasRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.WaterWalk);
        waterWalkView.gameObject.SetActive(waterWalkFlag);
        waterWalkView.SetData(RoyalArtsFlags.WaterWalk);

        var royalSmashFlag = Utils.HasRoyalArtsFlag(gameState.royalArtsFlags.value, RoyalArtsFlags.RoyalSmash);
        royalSmashView.gameObject.SetActive(royalSmashFlag);
        royalSmashView.SetData(RoyalArtsFlags.RoyalSmash);

        // Example: with only WaterWalk set, waterWalkView is the sole active view, the locked
        // image is hidden and the label is shown. With no flags set, all four views are off and
        // only the locked image appears.
        lockedImage.gameObject.SetActive(!(pawerRollFlag || pawerSmashFlag || waterWalkFlag || royalSmashFlag));
        label.SetActive(pawerRollFlag || pawerSmashFlag || waterWalkFlag || royalSmashFlag);
    }
    /// <summary>
    /// No cleanup is needed after hiding, since OnBeforeShow resets every view on each show.
    /// </summary>
    protected override void OnAfterHide()
    {
    }
}
